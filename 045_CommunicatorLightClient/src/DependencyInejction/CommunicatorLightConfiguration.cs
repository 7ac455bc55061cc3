using Autofac;
using Communicator.Light.Client.Clients;
using Communicator.Light.Client.Interfaces.Clients;
using Communicator.Light.Client.Interfaces.WebSockets;
using Communicator.Light.Client.WebSockets;
using DependencyInjection;

namespace Communicator.Light.Client.DependencyInejction
{
    /// <summary>
    /// Registers the communicator REST and websocket clients. They take the shared HttpClient,
    /// IConfiguration and ITokenManager from the container.
    /// </summary>
    public class CommunicatorLightConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<AuthenticationClient>().As<IAuthenticationClient>().InstancePerLifetimeScope();
            builder.RegisterType<AsteriskClient>().As<IAsteriskClient>().InstancePerLifetimeScope();
            builder.RegisterType<CommunicatorClient>().As<ICommunicatorClient>().InstancePerLifetimeScope();

            // Each screen that resolves a websocket gets its own connection and subscriptions.
            builder.RegisterType<AsteriskWebsocket>().As<IAsteriskWebsocket>().InstancePerDependency();
            builder.RegisterType<CommunicatorWebSocket>().As<ICommunicatorWebSocket>().InstancePerDependency();
        }
    }
}
