using EventService.Events;
using System;

namespace EventService.Channels.Internals
{
    /// <summary>
    /// Lets many handlers share one broadcast listener, each identified by a Guid.
    /// </summary>
    public interface IInternalBroadcastConsumer<T> where T : BroadcastEvent, new()
    {
        /// <summary>
        /// Allows for the reception of events through the provided handler.
        /// If condition is provided, only those matching the #condition will be subscribed to.
        /// </summary>
        /// <param name="handler">Action to invoke upon reception of matching event.</param>
        /// <param name="condition">Optional argument, will only forward matches to handler if supplied.</param>
        /// <returns>An identifier which is needed to Unsubscribe to events later.</returns>
        Guid Subscribe(Action<T> handler, Predicate<T> condition = null);
        /// <summary>
        /// Will completely remove the subscription and which no longer receive events.
        /// </summary>
        /// <param name="identifier">The Identifier of the subscription to remove.</param>
        void Unsubscribe(Guid identifier);
    }
}
