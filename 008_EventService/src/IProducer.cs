using EventService.Events;

namespace EventService
{
    /// <summary>
    /// Represents a channel where work is published to the reception of zero, one or multiple IConsumer's.
    /// </summary>
    public interface IProducer<T> where T : Event, new ()
    {
        /// <summary>
        /// The routing to a queue or an exchange depends on the event pattern of T.
        /// </summary>
        void Publish(T ev);
    }
}
