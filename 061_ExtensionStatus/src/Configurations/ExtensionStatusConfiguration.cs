/*
 * Wires the extension status screen into Autofac. The view model gets one instance per lifetime
 * scope. The services and the identity client are singletons, and every resolve of
 * ExtensionStatusServiceClient builds a new instance.
 */
using ApiClients.ExtensionStatusServiceAPI;
using Autofac;
using DependencyInjection;
using ExtensionStatus.Clients;
using ExtensionStatus.Interfaces.Clients;
using ExtensionStatus.Interfaces.Services;
using ExtensionStatus.Services;
using ExtensionStatus.ViewModels;

namespace ExtensionStatus.Configurations
{
    /// <summary>
    /// Registers the extension status screen, its services and clients. The SIP extension client
    /// (ISIPExtensionSystemClient) is registered by the host.
    /// </summary>
    public class ExtensionStatusConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<ExtensionStatusListViewModel>().AsSelf().InstancePerLifetimeScope();

            builder.RegisterType<SIPExtensionSystemService>().As<ISIPExtensionSystemService>().SingleInstance();
            // Services.IdentityService resolves through the enclosing ExtensionStatus namespace to
            // the type in ExtensionStatus.Services.
            builder.RegisterType<Services.IdentityService>().As<IIdentityService>().SingleInstance();
            builder.RegisterType<ExtensionStatusServiceService>().As<IExtensionStatusServiceService>().SingleInstance();

            builder.RegisterType<IdentityClient>().As<IIdentityClient>().SingleInstance();
            // InstancePerDependency creates a new client on every resolve. A singleton that takes
            // one in its constructor keeps that single instance for the container's life.
            builder.RegisterType<ExtensionStatusServiceClient>().As<IExtensionStatusServiceClient>().InstancePerDependency();
        }
    }
}
