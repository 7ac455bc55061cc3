/*
 * Creates SignalR hub connections and caches them by hub URL, so repeated requests for the same
 * URL reuse one started connection. Every connection is built with automatic reconnect and sends
 * its HTTP traffic through one HubHttpMessageHandler that wraps the injected handler. When a
 * logger is given, LoggerExtensions turns it into a logger provider that feeds the SignalR
 * client's logs, from Debug level up, to it. HubHttpMessageHandler passes requests on unchanged.
 */
using ApiClients.SignalRClient.Contracts;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace ApiClients.SignalRClient.Implementations
{
    public class HubConnectionFactory : IHubConnectionFactory
    {
        private readonly HttpMessageHandler httpMessageHandler;
        /// <summary>
        /// Caches connections by the exact URL string. Entries are never removed, and a URL is
        /// added only after its connection has started.
        /// </summary>
        private readonly Dictionary<string, HubConnection> connetcions = new Dictionary<string, HubConnection>();

        public HubConnectionFactory(HttpMessageHandler httpMessageHandler)
        {
            this.httpMessageHandler = new HubHttpMessageHandler(httpMessageHandler);
        }

        public async Task<HubConnection> GetHubConnection(string hubUrl, ILogger? logger = null)
        {
            HubConnection? connection = null;
            if (connetcions.TryGetValue(hubUrl, out connection))
            {
                // A cached connection is restarted only when it is fully Disconnected; one that is
                // Connecting or Reconnecting is returned in that state.
                if (connection.State == HubConnectionState.Disconnected)
                {
                    await connection.StartAsync();
                }
                return connection;
            }
            if (logger == null)
            {
                connection = new HubConnectionBuilder()
                            .WithUrl(hubUrl, options =>
                            {
                                // Ignores the handler that SignalR offers and returns the same
                                // wrapped instance for every connection.
                                options.HttpMessageHandlerFactory = (handler) =>
                                {
                                    return this.httpMessageHandler;
                                };
                            })
                            .WithAutomaticReconnect()
                            .Build();
            } else
            {
                connection = new HubConnectionBuilder()
                            .WithUrl(hubUrl, options => 
                            { 
                                options.HttpMessageHandlerFactory = (handler) =>
                                {
                                    return this.httpMessageHandler;
                                };
                            })
                            .WithAutomaticReconnect()
                            .ConfigureLogging(logging =>
                            {
                                // The wrapped logger is used for every category, because the
                                // provider returns the same instance whatever category name is
                                // asked for.
                                logging.AddProvider(logger.AsLoggerProvider());
                                logging.AddFilter("Microsoft.AspNetCore.SignalR", LogLevel.Debug);
                            })
                            .Build();
            }
            // If StartAsync throws, the connection is not cached, so the next call for that URL
            // builds a new one.
            await connection.StartAsync();
            connetcions[hubUrl] = connection;
            return connection;
        }
    }

    public static class LoggerExtensions
    {
        class ExistingLoggerProvider : ILoggerProvider
        {
            private readonly ILogger _logger;

            public ExistingLoggerProvider(ILogger logger)
            {
                _logger = logger;
            }

            public ILogger CreateLogger(string categoryName)
            {
                return _logger;
            }

            public void Dispose()
            {
                // this is a no-op wrapper for an existing logger so won't dispose
                // the logger.
            }
        }

        public static ILoggerProvider AsLoggerProvider(this ILogger logger)
        {
            return new ExistingLoggerProvider(logger);
        }
    }

    public class HubHttpMessageHandler : DelegatingHandler
    {
        private HttpMessageHandler httpMessageHandler;

        public HubHttpMessageHandler(HttpMessageHandler httpMessageHandler) : base(httpMessageHandler)
        {
            this.httpMessageHandler = httpMessageHandler;
        }

        /// <summary>
        /// This empty override means disposing this handler leaves the inner handler passed to the
        /// constructor undisposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var result = await base.SendAsync(request, cancellationToken);
            return result;
        }
    }
}
