using EventService.Events;
using System;

namespace EventService
{
    /// <summary>
    /// Represents a channel from which work is expected to arrive to.
    /// </summary>
    public interface IConsumer<T> where T : WorkQueueEvent, new()
    {
        /// <summary>
        /// Allows for the reception of events through the provided handler.
        /// </summary>
        /// <param name="handler">Action to invoke upon reception of an Event.</param>
        void Subscribe(Action<T> handler);
        /// <summary>
        /// Will completely remove the subscription and handler from the channel, therefore stopping reception of events.
        /// </summary>
        void Unsubscribe();
    }
}
