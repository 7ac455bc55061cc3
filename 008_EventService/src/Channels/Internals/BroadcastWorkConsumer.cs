/*
 * Receives broadcast events of type E through a queue shared by every consumer with the same
 * worker type W. The queue is bound to E's fanout exchange, so each broadcast reaches each
 * distinct W once, while instances that share a W compete for it. Only one handler is allowed at a
 * time, and it must acknowledge each event itself.
 */
using EventService.ConnFactory;
using EventService.Events;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using System;
using System.Xml.Serialization;

namespace EventService.Channels.Internals
{
    public class BroadcastWorkConsumer<E, W> : IBroadcastWorkConsumer<E, W>
        where E : BroadcastEvent, new()
        where W : class
    {
        private readonly IEventSerializer<E> eventSerializer;

        private Lazy<IModel> lazyChannel;
        private Action<E> handler;
        private EventingBasicConsumer consumer;

        private IModel Channel => lazyChannel.Value;

        public BroadcastWorkConsumer(IChannelFactory channelFactory, IEventSerializer<E> eventSerializer)
        {
            this.eventSerializer = eventSerializer;
            this.lazyChannel = new Lazy<IModel>(() => channelFactory.GetChannel<E>(EventRelationship.Consumer), System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);
        }

        public void Subscribe(Action<E> action)
        {
            if (handler != null)
            {
                throw new Exception("Only one handler per consumer allowed. Unsubscribe first before subscribing again.");
            }
            handler = action;

            string typeName = typeof(E).FullName;
            // Example: E named Foo and W with full name App.Worker give the queue
            // "BroadcastWork<Foo>:App.Worker"; the name depends only on the two types, not on the
            // machine.
            string queueName = "BroadcastWork<"+typeof(E).Name + ">:" + typeof(W).FullName;
            // Declaring the exchange here as well lets the queue be bound even before any producer
            // has declared it.
            Channel.ExchangeDeclare(typeName, ExchangeType.Fanout, false, false);
            Channel.QueueDeclare(queueName, false, false, false);
            Channel.QueueBind(queueName, typeName, "");

            consumer = new EventingBasicConsumer(Channel);
            consumer.Received += EventConsumer_Received;
            Channel.BasicConsume(queueName, false, consumer);
        }

        private void EventConsumer_Received(object sender, BasicDeliverEventArgs e)
        {
            var ev = eventSerializer.Deserialize(e.Body.ToArray());
            if (handler != null)
            {
                // Gives the event its delivery tag and channel so its acknowledgement methods
                // work.
                ev.EventSetup(e, Channel);
                handler(ev);
                return;
            }
            throw new DanglingEvent<E>(ev);
        }


        public void Unsubscribe()
        {
            if (consumer != null)
            {
                var tag = consumer.ConsumerTags.Length > 0 ? consumer.ConsumerTags[0] : null;
                Channel.BasicCancel(tag);
                consumer.Received -= EventConsumer_Received;
                handler = null;
                consumer = null;
            }
        }

        public void Dispose()
        {
            // Checking IsValueCreated keeps Dispose from opening a channel that was never used.
            if (lazyChannel.IsValueCreated)
            {
                Unsubscribe();
            }
        }
    }
}
