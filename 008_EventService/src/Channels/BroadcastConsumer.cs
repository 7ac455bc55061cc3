/*
 * Public wrapper that allows one handler over an internal broadcast consumer: it keeps the Guid
 * returned by Subscribe and passes it back on Unsubscribe or Dispose.
 */
using EventService.Channels.Internals;
using EventService.Events;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using System;
using System.Collections.Concurrent;
using System.Xml.Serialization;

namespace EventService.Channels
{
    public sealed class BroadcastConsumer<T> : IBroadcastConsumer<T>, IDisposable
        where T : BroadcastEvent, new()
    {
        private readonly IInternalBroadcastConsumer<T> consumer;
        /// <summary>
        /// Guid.Empty means no handler is registered; any other value is the key of the live
        /// subscription.
        /// </summary>
        private Guid guid = Guid.Empty;

        public BroadcastConsumer(IInternalBroadcastConsumer<T> consumer)
        {
            this.consumer = consumer;
        }

        public void Dispose()
        {
            Unsubscribe();
        }

        public void Subscribe(Action<T> handler, Predicate<T> condition = null)
        {
            // Calling Subscribe a second time without Unsubscribe throws instead of replacing the
            // handler.
            if (guid != Guid.Empty)
            {
                throw new Exception("Only one handler per consumer allowed. Unsubscribe first before subscribing again.");
            }
            this.guid = consumer.Subscribe(handler, condition);
        }

        public void Unsubscribe()
        {
            consumer.Unsubscribe(guid);
            guid = Guid.Empty;
        }
    }
}
