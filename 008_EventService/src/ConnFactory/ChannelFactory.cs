/*
 * Creates RabbitMQ channels and shares one connection per configuration ID and relationship, so
 * all consumers share one connection and all producers share another. Each connection is created
 * on the first GetChannel call for its key, and Dispose closes them all together.
 */
using EventService.ChanFactory;
using EventService.Events;
using Microsoft.Extensions.Logging;
using RabbitMQ.Client;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Authentication;

namespace EventService.ConnFactory
{
    public class ChannelFactory : IChannelFactory
    {
        readonly ConcurrentDictionary<string, Lazy<IConnection>> connections = new ConcurrentDictionary<string, Lazy<IConnection>>();
        readonly ServiceConfiguration configuration;
        readonly ILogger<ChannelFactory> logger;
        bool disposed;

        public ChannelFactory(ServiceConfiguration configuration, ILogger<ChannelFactory> logger)
        {
            this.configuration = configuration;
            this.logger = logger;
        }

        #region interface
        public IModel GetChannel<T>(EventRelationship relation)
        {
            var sw = new Stopwatch();
            sw.Start();
            var connKey = this.configuration.ID + relation.ToString();
            // The Lazy wrapper makes concurrent first callers wait on a single connection attempt
            // instead of each connecting. The key is the ID's text followed by "Consumer" or
            // "Producer".
            var lazy = connections.GetOrAdd(connKey, key => new Lazy<IConnection>(() => ConnectToRabbit(this.configuration, relation)));
            IConnection conn;
            try
            {
                // A Lazy caches a thrown exception, so a failed Value would keep failing unless
                // the entry is removed; removing by key and value drops only this exact Lazy, not
                // a newer one.
                conn = lazy.Value;
            }
            catch
            {
                // A failed attempt is dropped so that the next call tries to connect again.
                ((ICollection<KeyValuePair<string, Lazy<IConnection>>>)connections).Remove(new KeyValuePair<string, Lazy<IConnection>>(connKey, lazy));
                throw;
            }
            var res = conn.CreateModel();
            // Prefetch size 0 means no byte limit; the count caps how many deliveries each
            // consumer on this channel may hold unacknowledged. A PrefetchCount outside 0 to 65535
            // makes Convert.ToUInt16 throw.
            res.BasicQos(0, Convert.ToUInt16(this.configuration.PrefetchCount), false);
            logger.LogInformation("Created {relation} {channel}({n}), took {time}", relation, typeof(T), res.ChannelNumber, sw.Elapsed);
            return res;
        }
        protected IConnection ConnectToRabbit(ServiceConfiguration config, EventRelationship relation)
        {
            // Values that are only whitespace count as empty, and port 0 is also rejected.
            if (AnyEmptyStrings(config.Address, config.Username, config.Password, config.VirtualHost) || config.Port == 0)
            {
                throw new InvalidConfiguration(config);
            }
            var connFactory = new RabbitMQ.Client.ConnectionFactory
            {
                HostName = config.Address,
                UserName = config.Username,
                Password = config.Password,
                VirtualHost = config.VirtualHost,
                AutomaticRecoveryEnabled = true,
                Port = config.Port
            };
            // TLS 1.2, with the address as server name, is used only when UseSSL is set.
            connFactory.Ssl = new SslOption
            {
                ServerName = config.Address,
                Enabled = config.UseSSL,
                Version = SslProtocols.Tls12
            };
            // Example: application "Orders" with Producer gives the connection name "Orders ->
            // Producer"; a null name gives "Undefined -> Producer".
            var name = $"{config.ApplicationName ?? "Undefined"} -> {relation}";
            IConnection conn = connFactory.CreateConnection(name);
            logger.LogInformation("Created a new connection {conName}", name);
            return conn;
        }
        #endregion
        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose does nothing.
            if (disposed)
                return;
            if (disposing)
            {
                foreach (var connection in connections.Values.Select(x => x.Value))
                {
                    connection.Close();
                    connection.Dispose();
                }
            }
            disposed = true;
        }
        #endregion
        private static bool AnyEmptyStrings(params string[] strings)
             => strings.Any(s => string.IsNullOrWhiteSpace(s));
    }
}
