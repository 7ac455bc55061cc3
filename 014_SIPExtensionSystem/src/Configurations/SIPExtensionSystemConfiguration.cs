/*
 * Registers the SIP extension module's view models, services, client and dialog with an Autofac
 * ContainerBuilder through RegisterIoC, giving each type a lifetime.
 */
using Autofac;
using DependencyInjection;
using SIPExtensionSystem.Clients;
using SIPExtensionSystem.Dialogs;
using SIPExtensionSystem.Interfaces.Clients;
using SIPExtensionSystem.Interfaces.Dialogs;
using SIPExtensionSystem.Interfaces.Services;
using SIPExtensionSystem.Services;
using SIPExtensionSystem.ViewModels;
using SIPExtensionSystem.ViewModels.Dialogs;

namespace SIPExtensionSystem.Configurations
{
    public class SIPExtensionSystemConfiguration : IIocConfiguration
    {
        public void RegisterIoC( ContainerBuilder builder )
        {
            builder.RegisterType<SIPExtensionListViewModel>().AsSelf().InstancePerLifetimeScope();
            // Only the detail view model is per dependency, so each resolution yields a fresh
            // instance. The other view models are shared within one lifetime scope.
            builder.RegisterType<SIPExtensionDetailViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<SIPExtensionGroupUpdateViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<SIPExtensionViewHistoryListViewModel>().AsSelf().InstancePerLifetimeScope();

            // Services and the client are single instances for the whole container, so any state
            // they hold is seen by every consumer.
            builder.RegisterType<SIPExtensionSystemService>().As<ISIPExtensionSystemService>().SingleInstance();
            builder.RegisterType<SIPExtensionStateService>().As<ISIPExtensionStateService>().SingleInstance();
            builder.RegisterType<Services.EmployeeService>().As<IEmployeeService>().SingleInstance();
            builder.RegisterType<MobileService>().As<IMobileService>().SingleInstance();

            builder.RegisterType<SIPExtensionSystemClient>().As<ISIPExtensionSystemClient>().SingleInstance();
            // The dialog is resolvable only through its interface and is shared per lifetime
            // scope.
            builder.RegisterType<SIPExtensionSystemDialog>().As<ISIPExtensionSystemDialog>().InstancePerLifetimeScope();
        }
    }
}
