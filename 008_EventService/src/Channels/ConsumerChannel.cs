/*
 * Receives work-queue events of one type from a queue named after the type's full name, with one
 * handler at a time. Deliveries are acknowledged manually: the handler gets the event already
 * linked to its delivery and channel, and it must call Acknowledge or NegativeAcknowledge itself.
 */
using EventService.ConnFactory;
using EventService.Events;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using System;
using System.Xml.Serialization;

namespace EventService.Channels
{
    public sealed class ConsumerChannel<T> : IConsumer<T>, IDisposable where T : WorkQueueEvent, new()
    {
        private readonly IEventSerializer<T> eventSerializer;
        private Lazy<IModel> lazyChannel;
        private Action<T> handler;
        private EventingBasicConsumer consumer;

        private IModel Channel => lazyChannel.Value;

        public ConsumerChannel(IChannelFactory channelFactory, IEventSerializer<T> eventSerializer)
        {
            this.eventSerializer = eventSerializer;
            // The channel is opened only when first used, so a consumer that never subscribes
            // opens no connection.
            lazyChannel = new Lazy<IModel>(() => channelFactory.GetChannel<T>(EventRelationship.Consumer), System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);
        }

        public void Subscribe(Action<T> action)
        {
            if (handler != null)
            {
                throw new Exception("Only one handler per consumer allowed. Unsubscribe first before subscribing again.");
            }
            string typeName = typeof(T).FullName;
            handler = action;
            Channel.QueueDeclare(typeName, false, false, false);
            consumer = new EventingBasicConsumer(Channel);
            consumer.Received += EventConsumer_Received;
            Channel.BasicConsume(typeName, false, consumer);
        }

        private void EventConsumer_Received(object sender, BasicDeliverEventArgs e)
        {
            T ev = eventSerializer.Deserialize(e.Body.ToArray());
            if (handler != null)
            {
                // Links the event to this delivery so Acknowledge and NegativeAcknowledge act on
                // the right delivery tag.
                ev.EventSetup(e, Channel);
                handler(ev);
                return;
            }
            // Reached when a delivery arrives while no handler is set, such as after Unsubscribe.
            throw new DanglingEvent<T>(ev);
        }

        public void Unsubscribe()
        {
            if(consumer != null)
            {
                // Cancels using the first consumer tag the broker assigned; after this, Subscribe
                // may be called again.
                var tag = consumer.ConsumerTags.Length > 0 ? consumer.ConsumerTags[0] : null;
                Channel.BasicCancel(tag);
                consumer.Received -= EventConsumer_Received;
                handler = null;
                consumer = null;
            }
        }

        public void Dispose()
        {
            // Checking IsValueCreated means disposing an unused consumer never calls the channel
            // factory.
            if (lazyChannel.IsValueCreated)
            {
                Unsubscribe();
            }
        }
    }
}
