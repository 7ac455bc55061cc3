using EventService.Events;
using System;

namespace EventService
{
    /// <summary>
    /// Shares delivery among all consumers with the same W, so each event reaches one of them.
    /// </summary>
    public interface IBroadcastWorkConsumer<E, W>
        where E : BroadcastEvent, new()
        where W : class
    {
        /// <summary>
        /// Allows for the reception of events through the provided handler.
        /// </summary>
        /// <param name="handler">Action to invoke upon reception of matching event.</param>
        void Subscribe(Action<E> handler);
        /// <summary>
        /// Will completely remove the subscription from the channel, therefore removing the handler which no longer receive events.
        /// </summary>
        void Unsubscribe();
    }
}
