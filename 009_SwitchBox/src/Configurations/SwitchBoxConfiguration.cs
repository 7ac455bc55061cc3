/*
 * Wires the switch box module into an Autofac container. View models are registered as their own
 * types, while the dialogs, service, API client and PBX handler are registered behind their
 * interfaces. Every registration is per lifetime scope, so resolutions within one scope share an
 * instance and a new scope gets fresh ones.
 */
using Autofac;
using DependencyInjection;
using SwitchBox.Dialog;
using SwitchBox.Interfaces;
using ApiClients.SwitchBoxAPI;
using SwitchBox.Services;
using SwitchBox.ViewModels;
using SwitchBox.PbxHandler;

namespace SwitchBox.Configurations
{
    public class SwitchBoxConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<SwitchBoxDetailsViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<SwitchBoxListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<SwitchBoxExtensionsViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<SwitchBoxExtensionDetailsViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<SwitchBoxExtensionsPBXViewModel>().AsSelf().InstancePerLifetimeScope();

            // Consumers ask for the interface, so swapping an implementation only means changing
            // the type argument here.
            builder.RegisterType<SwitchBoxDialog>().As<ISwitchBoxDialog>().InstancePerLifetimeScope();
            builder.RegisterType<SwitchBoxDetailsDialog>().As<ISwitchBoxDetailsDialog>().InstancePerLifetimeScope();
            builder.RegisterType<SwitchBoxExtensionDialog>().As<ISwitchBoxExtensionDialog>().InstancePerLifetimeScope();

            builder.RegisterType<SwitchBoxService>().As<ISwitchBoxService>().InstancePerLifetimeScope();
            builder.RegisterType<SwitchBoxClient>().As<ISwitchBoxClient>().InstancePerLifetimeScope();

            builder.RegisterType<SwitchBoxPBXHandler>().As<ISwitchBoxPBXHandler>().InstancePerLifetimeScope();
        }
    }
}
