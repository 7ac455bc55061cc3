/*
 * Wires the CRM integration screens into Autofac. The three view models get one instance per
 * lifetime scope. Each data area (apps, app URLs, company information, imports, invites and
 * synchronization logs) registers a repository and a service as a singleton pair, each bound to
 * its own interface.
 */
using Autofac;
using DependencyInjection;
using HubSpot.Interfaces.Repositories;
using HubSpot.Interfaces.Services;
using HubSpot.Repositories;
using HubSpot.Services;
using HubSpot.ViewModels;

namespace HubSpot.Configurations
{
    /// <summary>
    /// Autofac registrations for the CRM integration screens. IConfiguration, IEventAggregator,
    /// IDialogHandler, HttpClient and IMapper come from the shell and the other modules.
    /// </summary>
    public class HubSpotConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            // Two resolves inside the same lifetime scope share one view model, while separate
            // scopes each get their own.
            builder.RegisterType<HubSpotCompanyViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<HubSpotSynchronizationLogViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<WhitelabelAppViewModel>().AsSelf().InstancePerLifetimeScope();

            // These singletons are shared by every scope for the container's life, so they must
            // not keep state that belongs to one screen.
            builder.RegisterType<AppRepository>().As<IAppRepository>().SingleInstance();
            builder.RegisterType<AppService>().As<IAppService>().SingleInstance();

            builder.RegisterType<AppUrlRepository>().As<IAppUrlRepository>().SingleInstance();
            builder.RegisterType<AppUrlService>().As<IAppUrlService>().SingleInstance();

            builder.RegisterType<CompanyInformationRepository>().As<ICompanyInformationRepository>().SingleInstance();
            builder.RegisterType<CompanyInformationService>().As<ICompanyInformationService>().SingleInstance();

            builder.RegisterType<ImportRepository>().As<IImportRepository>().SingleInstance();
            builder.RegisterType<ImportService>().As<IImportService>().SingleInstance();

            builder.RegisterType<InviteRepository>().As<IInviteRepository>().SingleInstance();
            builder.RegisterType<InviteService>().As<IInviteService>().SingleInstance();

            builder.RegisterType<SynchronizationLogRepository>().As<ISynchronizationLogRepository>().SingleInstance();
            builder.RegisterType<SynchronizationLogService>().As<ISynchronizationLogService>().SingleInstance();
        }
    }
}
