/*
 * Contract for sending a replyable broadcast and awaiting either the first reply or every reply
 * within a timeout in milliseconds.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EventService.Events;

namespace EventService
{
    public interface IResponseProducer<T> : IDisposable where T : ReplyableBroadcastEvent, new()
    {
        Task<T> GetResponse(T ev, int timeout = 1000);
        Task<List<T>> GetResponses(T ev, int timeout = 1000);
    }
}
