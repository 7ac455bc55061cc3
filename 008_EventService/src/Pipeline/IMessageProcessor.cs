using EventService.Events;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace EventService.Pipeline
{
    /// <summary>
    /// Turns an input work item into an optional output work item.
    /// </summary>
    public interface IMessageProcessor<I, O>
        where I : WorkQueueEvent, new()
        where O : WorkQueueEvent, new()
    {
        /// <summary>
        /// Processes a message and returns a response that is either ok or contains an error, the message is automatically acked or nacked depending on the response.
        /// </summary>
        Task<Response<O>> ProcessMessage(I message, DateTimeOffset now, CancellationToken cancellationToken);
    }
}
