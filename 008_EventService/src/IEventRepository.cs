/*
 * Contract for saving an event with a string identifier and a message Guid, asynchronously and
 * with cancellation.
 */
using EventService.Events;
using System;

namespace EventService
{
    public interface IEventRepository<I> where I : Event
    {
        System.Threading.Tasks.Task SaveMessage(I message, string identifier, Guid messageId, System.Threading.CancellationToken cancellationToken);
    }
}
