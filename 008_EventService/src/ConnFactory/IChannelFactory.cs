/*
 * Contract for handing out RabbitMQ channels per event type and role; it is disposable.
 */
using RabbitMQ.Client;
using System;

namespace EventService.ConnFactory
{
    public interface IChannelFactory : IDisposable
    {
        IModel GetChannel<T>(EventRelationship relation);
    }
}
