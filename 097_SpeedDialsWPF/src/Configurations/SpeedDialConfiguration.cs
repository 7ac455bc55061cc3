/*
 * Registers the speed dial view models, dialog handler, repositories and services with Autofac.
 * View models and the dialog handler are InstancePerLifetimeScope: one instance is shared within a
 * lifetime scope, and each new scope gets its own. Repositories and services are SingleInstance,
 * one for the whole container, so anything they keep is shared by every screen.
 */
using Autofac;
using DependencyInjection;
using SpeedDialsWPF.Interfaces;
using SpeedDialsWPF.Interfaces.Repositories;
using SpeedDialsWPF.Interfaces.Services;
using SpeedDialsWPF.Repositories;
using SpeedDialsWPF.Services;
using SpeedDialsWPF.ViewModels;

namespace SpeedDialsWPF.Configurations
{
    /// <summary>
    /// Autofac registrations for the speed dial screens. IConfiguration, IEventAggregator,
    /// IWindowManager, IDialogHandler, HttpClient and IMapper come from the shell and the other
    /// modules.
    /// </summary>
    public class SpeedDialConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            // AsSelf registers only the concrete type, so callers resolve SpeedDialListViewModel
            // itself rather than an interface.
            builder.RegisterType<SpeedDialListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<SpeedDialPhoneBooksViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<SpeedDialPhoneBookExtensionListViewModel>().AsSelf().InstancePerLifetimeScope();
            // 066's list windows host these detail panes through the container.
            builder.RegisterType<SpeedDialDetailViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<SpeedDialPhoneBookDetailViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<SpeedDialPhoneBookExtensionDetailViewModel>().AsSelf().InstancePerLifetimeScope();

            builder.RegisterType<SpeedDialDialogHandler>().As<ISpeedDialDialogHandler>().InstancePerLifetimeScope();

            // A SingleInstance component's constructor dependencies are resolved once and then
            // held for the container's whole life.
            builder.RegisterType<SpeedDialRepository>().As<ISpeedDialRepository>().SingleInstance();
            builder.RegisterType<SpeedDialService>().As<ISpeedDialService>().SingleInstance();

            builder.RegisterType<SpeedDialPhoneBookRepository>().As<ISpeedDialPhoneBookRepository>().SingleInstance();
            builder.RegisterType<SpeedDialPhoneBookService>().As<ISpeedDialPhoneBookService>().SingleInstance();

            builder.RegisterType<SpeedDialPhoneBookExtensionRepository>().As<ISpeedDialPhoneBookExtensionRepository>().SingleInstance();
            builder.RegisterType<SpeedDialPhoneBookExtensionService>().As<ISpeedDialPhoneBookExtensionService>().SingleInstance();

            // ISpeedDialDialogHandler's extension dialogs take SIPExtensionSimpleDTO lists, which
            // is the type this repository returns.
            builder.RegisterType<SIPExtensionRepository>().As<ISIPExtensionRepository>().SingleInstance();
        }
    }
}
