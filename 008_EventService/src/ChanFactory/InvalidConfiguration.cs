/*
 * Exception that ChannelFactory throws when connection settings are missing; its message names the
 * application, address and virtual host but not the credentials.
 */
using EventService.Events;
using Microsoft.Extensions.Logging;
using RabbitMQ.Client;
using System;
using System.Collections.Concurrent;
using System.Security.Authentication;

namespace EventService.ChanFactory
{
    public class InvalidConfiguration : Exception
    {
        internal InvalidConfiguration(ServiceConfiguration config) : base($"Could not connect to rabbit - App.: {config.ApplicationName}, Add.: {config.Address}, VH: {config.VirtualHost}")
        { }
    }
}
