// Stand-in for Caliburn.Micro 3: the event aggregator. A subscriber receives every published
// message whose type fits one of its IHandle<T>; subscribers are held weakly, so one that is no
// longer referenced elsewhere drops out, and one that unsubscribes gets nothing further.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace Caliburn.Micro
{
    /// <summary>Marker of every subscriber; each IHandle&lt;T&gt; derives from it.</summary>
    public interface IHandle
    {
    }

    /// <summary>Implemented by a subscriber for each message type it handles.</summary>
    public interface IHandle<TMessage> : IHandle
    {
        void Handle(TMessage message);
    }

    public interface IEventAggregator
    {
        void Subscribe(object subscriber);

        void Unsubscribe(object subscriber);

        /// <summary>Delivers the message; <paramref name="marshal"/> runs the delivery on the thread it chooses.</summary>
        void Publish(object message, Action<Action> marshal);
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly List<Subscription> subscriptions = new List<Subscription>();

        public virtual void Subscribe(object subscriber)
        {
            if (subscriber == null)
                throw new ArgumentNullException(nameof(subscriber));
            lock (subscriptions)
            {
                if (subscriptions.Any(s => s.Holds(subscriber)))
                    return;
                subscriptions.Add(new Subscription(subscriber));
            }
        }

        public virtual void Unsubscribe(object subscriber)
        {
            if (subscriber == null)
                throw new ArgumentNullException(nameof(subscriber));
            lock (subscriptions)
            {
                foreach (var gone in subscriptions.Where(s => s.Holds(subscriber)).ToList())
                {
                    gone.Ended = true;
                    subscriptions.Remove(gone);
                }
            }
        }

        public virtual void Publish(object message, Action<Action> marshal)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            if (marshal == null)
                throw new ArgumentNullException(nameof(marshal));

            Subscription[] current;
            lock (subscriptions)
                current = subscriptions.ToArray();

            marshal(() =>
            {
                var messageType = message.GetType();
                foreach (var subscription in current)
                {
                    if (!subscription.Deliver(messageType, message))
                    {
                        lock (subscriptions)
                            subscriptions.Remove(subscription);
                    }
                }
            });
        }

        private sealed class Subscription
        {
            private readonly WeakReference reference;
            private readonly Dictionary<Type, MethodInfo> handlers = new Dictionary<Type, MethodInfo>();

            public Subscription(object subscriber)
            {
                reference = new WeakReference(subscriber);
                foreach (var handle in subscriber.GetType().GetInterfaces()
                    .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IHandle<>)))
                {
                    handlers[handle.GetGenericArguments()[0]] = handle.GetMethod(nameof(IHandle<object>.Handle));
                }
            }

            /// <summary>Set on Unsubscribe, so a delivery already under way skips it.</summary>
            public bool Ended { get; set; }

            public bool Holds(object subscriber)
            {
                return ReferenceEquals(reference.Target, subscriber);
            }

            /// <summary>Hands the message to each fitting handler; false once the subscriber is gone.</summary>
            public bool Deliver(Type messageType, object message)
            {
                foreach (var handler in handlers)
                {
                    if (Ended)
                        return true;
                    var target = reference.Target;
                    if (target == null)
                        return false;
                    if (!handler.Key.IsAssignableFrom(messageType))
                        continue;
                    try
                    {
                        handler.Value.Invoke(target, new[] { message });
                    }
                    catch (TargetInvocationException e) when (e.InnerException != null)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
                return reference.IsAlive;
            }
        }
    }

    public static class EventAggregatorExtensions
    {
        /// <summary>Delivers at once, on the calling thread.</summary>
        public static void PublishOnCurrentThread(this IEventAggregator eventAggregator, object message)
        {
            eventAggregator.Publish(message, action => action());
        }

        /// <summary>Delivers on the WPF dispatcher where one exists, else at once on the calling thread.</summary>
        public static void PublishOnUIThread(this IEventAggregator eventAggregator, object message)
        {
            eventAggregator.Publish(message, Execute.OnUIThread);
        }

        /// <summary>As PublishOnUIThread; the task ends when every handler has been called.</summary>
        public static Task PublishOnUIThreadAsync(this IEventAggregator eventAggregator, object message)
        {
            Task delivered = null;
            eventAggregator.Publish(message, action => delivered = Execute.OnUIThreadAsync(action));
            return delivered ?? Task.CompletedTask;
        }
    }
}
