/*
 * Fans broadcast events of type T out to any number of in-process subscriptions, each with an
 * optional filter. The first Subscribe opens a private queue bound to T's fanout exchange, and
 * later subscriptions reuse it. Unsubscribe only removes a handler; the queue keeps listening
 * until Dispose. This class acknowledges every delivery after all handlers have run.
 */
using EventService.ConnFactory;
using EventService.Events;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace EventService.Channels.Internals
{
    public sealed class InternalBroadcastConsumer<T> : IInternalBroadcastConsumer<T>, IDisposable
        where T : BroadcastEvent, new()
    {
        private readonly IEventSerializer<T> eventSerializer;

        private Lazy<IModel> lazyChannel;
        private EventingBasicConsumer consumer;
        private bool listening;

        private IModel Channel => lazyChannel.Value;
        /// <summary>
        /// Keyed by the Guid handed to the caller; it is concurrent so deliveries can enumerate it
        /// while subscriptions change.
        /// </summary>
        private ConcurrentDictionary<Guid, Subscription> handlers = new ConcurrentDictionary<Guid, Subscription>();
        private object listenerLock = new object();

        private class Subscription
        {
            private readonly Action<T> handler;
            private readonly Predicate<T> condition;

            public Subscription(Action<T> handler, Predicate<T> condition)
            {
                this.handler = handler;
                this.condition = condition;
            }

            /// <summary>
            /// Runs the handler only when there is no condition or the condition returns true; any
            /// exception from either is swallowed, so one failing subscriber does not stop the
            /// others.
            /// </summary>
            public void Publish(T ev)
            {
                try
                {
                    if(condition == null || condition(ev))
                    {
                        handler(ev);
                    }
                }
                catch { }
            }
        }

        public InternalBroadcastConsumer(IEventSerializer<T> eventSerializer, IChannelFactory channelFactory)
        {
            this.eventSerializer = eventSerializer;
            this.lazyChannel = new Lazy<IModel>(() => channelFactory.GetChannel<T>(EventRelationship.Consumer), System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);
        }

        public Guid Subscribe(Action<T> handler, Predicate<T> condition = null)
        {
            Guid handle = Guid.NewGuid();
            handlers.TryAdd(handle, new Subscription(handler, condition));
            StartListening();
            return handle;
        }

        private void StartListening()
        {
            // Double-checked: the unlocked test skips the lock once listening has started, and the
            // locked test stops two first subscribers from each opening a queue.
            if (!listening)
            {
                lock (listenerLock)
                {
                    if (!listening)
                    {
                        Channel.ExchangeDeclare(typeof(T).FullName, ExchangeType.Fanout, false, false);
                        // Example: event type Foo on machine HOST gives "Broadcast<Foo>:HOST:"
                        // plus a fresh Guid, so each instance receives its own copy of every
                        // broadcast.
                        string queueName = $"Broadcast<{typeof(T).Name}>:{Environment.MachineName}:{Guid.NewGuid()}";
                        // The queue is exclusive and auto-deleted, so it belongs to this
                        // connection and is removed when its consumer goes away.
                        Channel.QueueDeclare(queueName, false, true, true, null);
                        Channel.QueueBind(queueName, typeof(T).FullName, "");

                        consumer = new EventingBasicConsumer(Channel);
                        consumer.Received += EventConsumer_Received;
                        Channel.BasicConsume(queueName, false, consumer);
                        listening = true;
                    }
                }
            }
        }

        public void Unsubscribe(Guid identifier)
        {
            handlers.TryRemove(identifier, out Subscription ignored);
        }

        private void EventConsumer_Received(object sender, BasicDeliverEventArgs e)
        {
            T ev;
            try
            {
                ev = eventSerializer.Deserialize(e.Body.ToArray());
            }
            catch
            {
                // A message that cannot be deserialized is acknowledged and dropped instead of
                // staying unacknowledged.
                Channel.BasicAck(e.DeliveryTag, false);
                return;
            }
            if (handlers.Any())
            {
                // All subscriptions receive the same event instance, so a change one handler makes
                // is seen by the next.
                ev.EventSetup(e, Channel);
                foreach (var h in handlers)
                {
                    h.Value.Publish(ev);
                }

            }
            // Acknowledged even when no subscriptions remain, so events that arrive with no
            // listeners are discarded.
            Channel.BasicAck(e.DeliveryTag, false);
        }


        public void Dispose()
        {
            lock (listenerLock)
            {
                if (listening)
                {
                    var tag = consumer.ConsumerTags.Length > 0 ? consumer.ConsumerTags[0] : null;
                    Channel.BasicCancel(tag);
                    consumer.Received -= EventConsumer_Received;
                    handlers.Clear();
                    consumer = null;
                    listening = false;
                }
            }
        }
    }
}
