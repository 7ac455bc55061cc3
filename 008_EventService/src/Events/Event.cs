/*
 * Base for all events, plus the EventPattern enum that decides how each type is routed. After
 * delivery, consumers attach the delivery arguments and channel through EventSetup, which lets the
 * event acknowledge itself.
 */
using RabbitMQ.Client;
using RabbitMQ.Client.Events;

namespace EventService.Events
{
    public enum EventPattern
    {
        WorkQueue,
        Broadcast,
        ReplyableBroadcast
    }
    public abstract class Event
    {
        internal abstract EventPattern EventPattern { get; }

        protected BasicDeliverEventArgs basicDeliverEventArgs;
        protected IModel channel;

        internal void EventSetup(BasicDeliverEventArgs basicDeliverEventArgs, IModel channel)
        {
            this.basicDeliverEventArgs = basicDeliverEventArgs;
            this.channel = channel;
        }

        public void Acknowledge()
        {
            // An event that was never delivered, such as one built for publishing, has nothing to
            // acknowledge, so this does nothing.
            if (basicDeliverEventArgs != null && channel != null)
            {
                channel.BasicAck(basicDeliverEventArgs.DeliveryTag, false);
            }
        }

        public void NegativeAcknowledge(bool requeue = true)
        {
            if (basicDeliverEventArgs != null && channel != null)
            {
                channel.BasicNack(basicDeliverEventArgs.DeliveryTag, false, requeue);
            }
        }
    }
}
