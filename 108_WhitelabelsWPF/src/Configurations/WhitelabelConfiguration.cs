/*
 * Registers the website config value screens with Autofac. Both view models and the dialog handler
 * get one instance per lifetime scope. The operator, website config and config value repositories
 * and services are single instances shared by the whole container. Their own dependencies must be
 * registered elsewhere in the same container.
 */
using Autofac;
using DependencyInjection;
using WhitelabelsWPF.Interfaces;
using WhitelabelsWPF.Interfaces.Repositories;
using WhitelabelsWPF.Interfaces.Services;
using WhitelabelsWPF.Repositories;
using WhitelabelsWPF.Services;
using WhitelabelsWPF.ViewModels;

namespace WhitelabelsWPF.Configurations
{
    /// <summary>
    /// Autofac registrations for the website config value screens. IConfiguration, IEventAggregator,
    /// IWindowManager, IDialogHandler, HttpClient and IMapper come from the shell and the other
    /// modules.
    /// </summary>
    public class WhitelabelConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<WLWebsiteConfigValueListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<WLWebsiteConfigValueDetailsViewModel>().AsSelf().InstancePerLifetimeScope();

            builder.RegisterType<WhtelabelDialogHandler>().As<IWhtelabelDialogHandler>().InstancePerLifetimeScope();

            // With SingleInstance every scope shares this one object, so any state it holds is
            // seen by every screen.
            builder.RegisterType<WLOperatorRepository>().As<IWLOperatorRepository>().SingleInstance();

            builder.RegisterType<WLWebsiteConfigRepository>().As<IWLWebsiteConfigRepository>().SingleInstance();
            builder.RegisterType<WLWebsiteConfigService>().As<IWLWebsiteConfigService>().SingleInstance();

            builder.RegisterType<WLWebsiteConfigValueRepository>().As<IWLWebsiteConfigValueRepository>().SingleInstance();
            builder.RegisterType<WLWebsiteConfigValueService>().As<IWLWebsiteConfigValueService>().SingleInstance();
        }
    }
}
