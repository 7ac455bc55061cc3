/*
 * Binds the SIP extension state module's types into the Autofac container with lifetimes that
 * decide sharing: the list screen is one per lifetime scope, while each request for a detail or
 * history screen gets a new instance.
 */
using Autofac;
using DependencyInjection;
using SIPExtensionStates.Clients;
using SIPExtensionStates.Dialogs;
using SIPExtensionStates.Interfaces.Clients;
using SIPExtensionStates.Interfaces.Dialogs;
using SIPExtensionStates.Interfaces.Services;
using SIPExtensionStates.Services;
using SIPExtensionStates.ViewModels;
using SIPExtensionStates.ViewModels.Dialogs;

namespace SIPExtensionStates.Configurations
{
    /// <summary>
    /// Registers the SIP extension state screens, their service, dialogs and write client. The
    /// shared read client (ISIPExtensionStateClient) is registered by the host.
    /// </summary>
    public class SIPExtensionStatesConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<SIPExtensionStatesListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<SIPExtensionStatesDetailViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<SIPExtensionStatesViewHistoryListViewModel>().AsSelf().InstancePerDependency();

            // The service and the write client are single instances, so one client, holding the
            // HttpClient it was built with, serves every scope for the container's life.
            builder.RegisterType<SIPExtensionStatesService>().As<ISIPExtensionStatesService>().SingleInstance();
            builder.RegisterType<SIPExtensionStatesClient>().As<ISIPExtensionStatesClient>().SingleInstance();
            builder.RegisterType<SIPExtensionStatesDialog>().As<ISIPExtensionStatesDialog>().InstancePerLifetimeScope();
        }
    }
}
