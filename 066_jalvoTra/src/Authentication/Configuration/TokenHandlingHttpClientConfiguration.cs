/*
 * Registers the authentication services and builds the single HTTP pipeline the application
 * shares. A separate Autofac container is built from the collected services only to resolve the
 * token-adding delegating handler, which is then wrapped around a decompressing HttpClientHandler.
 * One Token instance is registered in both containers, so they share token state.
 */
using Autofac;
using Autofac.Extensions.DependencyInjection;
using Authentication;
using ApiClients.SignalRClient.Implementations;
using ApiClients.SignalRClient.Contracts;
using CredentialManager;
using DependencyInjection;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Net.Http;

namespace jalvoTra.Authentication.Configuration
{
    public class TokenHandlingHttpClientConfiguration : IIocConfiguration
    {
        private readonly IConfiguration config;
        private readonly ServiceCollection services;

        public TokenHandlingHttpClientConfiguration(IConfiguration config, ServiceCollection services)
        {
            this.config = config;
            this.services = services;
        }

        public void RegisterIoC(ContainerBuilder builder)
        {
            global::Authentication.Token token = new global::Authentication.Token();

            builder.Register(t => token).As<IToken>().SingleInstance();

            services.AddSingleton<IToken, global::Authentication.Token>();
            services.AddSingleton<ITokenManager, TokenManager>();
            services.AddScoped<ILoginClient, LoginClient>();
            services.AddScoped<ICredentialStore, TokenRegistryStore>();

            services.AddHttpClient<global::Authentication.ClaimClient.IUserClaimClient, global::Authentication.ClaimClient.UserClaimClient>();

            services.AddHttpClient<IdentityTokenDelegatingHandler>();
            services.AddSingleton<IdentityTokenDelegatingHandler>();

            services.AddSingleton<IManageCredentials, ManageCredentials>();

            var handlerBuilder = new ContainerBuilder();
            // Populate copies the collection as it stands now, so every dependency of the handler
            // must already be added above.
            handlerBuilder.Populate(services);
            handlerBuilder.Register(c => config).As<IConfiguration>();

            // This is registered after Populate, so it takes precedence over the copied
            // AddSingleton mapping for IToken. Without it, the handler would get a Token separate
            // from the main container's.
            handlerBuilder.Register(t => token).As<IToken>().SingleInstance();


            var container = handlerBuilder.Build();

            var messageHandler = container.Resolve<IdentityTokenDelegatingHandler>();

            // The inner handler has to be set before the handler first sends. GZip and Deflate
            // replies are decompressed before they reach callers.
            messageHandler.InnerHandler = new HttpClientHandler
            {
                // allow decompression
                AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate
            };

            // A single client with a six-minute timeout; it and the hub connection factory below
            // share this one handler instance.
            builder.Register(c => new HttpClient(messageHandler) { 
            Timeout = TimeSpan.FromMinutes(6) }).SingleInstance();

            builder.Register(c => new HubConnectionFactory(messageHandler)).As<IHubConnectionFactory>().SingleInstance();
        }
    }
}
