using System.Threading;
using EventService.Events;

namespace EventService.Pipeline
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Meant for broadcast events handled by every listener.
    /// </summary>
    public interface IBroadcastAllProcessor<T>
        where T : BroadcastEvent, new()
    {
        /// <summary>
        /// Processes a message and returns a response that is either ok or contains an error, the message is automatically acked or nacked depending on the response.
        /// </summary>
        Task<Response> ProcessMessage(T message, DateTimeOffset now, CancellationToken cancellationToken);
    }

    /// <summary>
    /// Processes broadcast events of type I.
    /// </summary>
    public interface IBroadcastProcessor<I>
        where I : BroadcastEvent, new()
    {
        /// <summary>
        /// Processes a message and returns a response that is either ok or contains an error, the message is automatically acked or nacked depending on the response.
        /// </summary>
        Task<Response> ProcessMessage(I message, DateTimeOffset now, CancellationToken cancellationToken);
    }
}
