/*
 * Publishes events of one type to RabbitMQ, building the channel and the publish routine once, on
 * the first Publish call. The event's pattern picks the route. Work-queue events go through the
 * default exchange to a queue named after the event's full type name. Every other pattern goes to
 * a fanout exchange with that name.
 */
using System;
using System.Threading;
using System.Xml.Serialization;
using EventService.ConnFactory;
using EventService.Events;
using RabbitMQ.Client;

namespace EventService.Channels
{
    public sealed class BasicPublisherChannel<T> : IProducer<T> where T : Event, new() 
    {
        private readonly IChannelFactory channelFactory;
        private readonly IEventSerializer<T> eventSerializer;

        /// <summary>
        /// The routine is built only once, even when several first calls run at the same time;
        /// building it opens the channel, so constructing the publisher opens no connection.
        /// </summary>
        private readonly Lazy<Action<T>> lazyPublish;

        private Action<T> PublishAction => lazyPublish.Value;
        private IModel channel;

        public BasicPublisherChannel(IChannelFactory channelFactory, IEventSerializer<T> eventSerializer)
        {
            this.channelFactory = channelFactory;
            this.eventSerializer = eventSerializer;
            lazyPublish = new Lazy<Action<T>>(BuildPublishingChannel, LazyThreadSafetyMode.ExecutionAndPublication);
        }

        public void Publish(T ev)
        {
            PublishAction(ev);
        }

        private Action<T> BuildPublishingChannel()
        {
            channel = channelFactory.GetChannel<T>(EventRelationship.Producer);
            var eventType = new T();
            var typeName = eventType.GetType().FullName;
            if (eventType.EventPattern == EventPattern.WorkQueue)
            {
                // The queue is non-durable, non-exclusive and not auto-deleted; ConsumerChannel
                // declares it with the same arguments, which RabbitMQ requires when a queue is
                // declared again.
                channel.QueueDeclare(typeName, false, false, false, null);
                return e =>
                {
                    // eventType is a single object for each publisher, so this lock lets only one
                    // publish at a time use the shared channel.
                    lock (eventType)
                    {
                        IBasicProperties properties = channel.CreateBasicProperties();
                        properties.Type = typeName;

                        var serialized = eventSerializer.Serialize(e);

                        channel.BasicPublish("", typeName, properties, serialized);
                    }
                };
            }

            channel.ExchangeDeclare(typeName, ExchangeType.Fanout, false, false, null);
            return e =>
            {
                lock (eventType)
                {
                    IBasicProperties properties = channel.CreateBasicProperties();
                    properties.Type = typeName;

                    var serialized = eventSerializer.Serialize(e);

                    channel.BasicPublish(typeName, "", properties, serialized);
                }
            };
        }
    }
}
