/*
 * Broadcast event whose receiver can send the event itself back to the requester.
 */
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using System.IO;
using System.Xml.Serialization;

namespace EventService.Events
{
    public abstract class ReplyableBroadcastEvent : BroadcastEvent
    {
        internal override EventPattern EventPattern => EventPattern.ReplyableBroadcast;

        /// <summary>
        /// Publishes this event through the default exchange to the ReplyTo queue with the
        /// request's CorrelationId, which is how ResponsePublishChannel matches it; an event not
        /// received from the broker sends nothing.
        /// </summary>
        public void Reply()
        {
            if (basicDeliverEventArgs != null && channel != null)
            {
                string replyTo = basicDeliverEventArgs.BasicProperties.ReplyTo;
                string correlationId = basicDeliverEventArgs.BasicProperties.CorrelationId;

                var replyProps = channel.CreateBasicProperties();
                replyProps.CorrelationId = correlationId;

                MemoryStream ms = new MemoryStream();
                // Uses the runtime type, so a subclass's own fields are written.
                XmlSerializer serializer = new XmlSerializer(this.GetType());
                serializer.Serialize(ms, this);
                var responseBytes = ms.ToArray();
                channel.BasicPublish("", replyTo, replyProps, responseBytes);
            }
        }
    }
}
