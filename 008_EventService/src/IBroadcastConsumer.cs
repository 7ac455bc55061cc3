using EventService.Events;
using System;

namespace EventService
{
    /// <summary>
    /// Holds a single subscription per instance.
    /// </summary>
    public interface IBroadcastConsumer<T> where T : BroadcastEvent, new()
    {
        /// <summary>
        /// Allows for the reception of events through the provided handler.
        /// If condition is provided, only those matching the #condition will be subscribed to.
        /// </summary>
        /// <param name="handler">Action to invoke upon reception of matching event.</param>
        /// <param name="condition">Optional argument, will only forward matches to handler if supplied.</param>
        void Subscribe(Action<T> handler, Predicate<T> condition = null);
        /// <summary>
        /// Will completely remove the subscription from the channel, therefore removing the handler which no longer receive events.
        /// </summary>
        void Unsubscribe();
    }
}
