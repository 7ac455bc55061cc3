/*
 * Registers the reseller module with Autofac: two view models, the dialog, eight services and nine
 * repositories. All except the view models are exposed as their interfaces. Everything is one
 * instance per lifetime scope, so objects resolved in the same scope share a service or
 * repository, and a new scope gets fresh ones.
 */
using Autofac;
using DependencyInjection;
using Reseller.Repositories;
using Reseller.Services;
using Reseller.ViewModels;

namespace Reseller.Configurations
{
    /// <summary>
    /// Registers the reseller screens, services, repositories and dialogs. HttpClient,
    /// IConfiguration, IEventAggregator, IWindowManager, IDialogHandler and IMapper come from the host.
    /// </summary>
    public class ResellerConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            // The view models resolve as their own types, and each lifetime scope gets its own
            // instance.
            builder.RegisterType<ResellerViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<ResellerMobileListViewModel>().AsSelf().InstancePerLifetimeScope();

            // The dialog is exposed only as IResellerDialog, so consumers depend on the interface.
            builder.RegisterType<ResellerDialog>().As<IResellerDialog>().InstancePerLifetimeScope();

            builder.RegisterType<AggregatedService>().As<IAggregatedService>().InstancePerLifetimeScope();
            builder.RegisterType<HistoryService>().As<IHistoryService>().InstancePerLifetimeScope();
            builder.RegisterType<ImportLogService>().As<IImportLogService>().InstancePerLifetimeScope();
            builder.RegisterType<ImportService>().As<IImportService>().InstancePerLifetimeScope();
            builder.RegisterType<InvoiceService>().As<IInvoiceService>().InstancePerLifetimeScope();
            builder.RegisterType<MobileService>().As<IMobileService>().InstancePerLifetimeScope();
            builder.RegisterType<NormalizedService>().As<INormalizedService>().InstancePerLifetimeScope();
            builder.RegisterType<ProductService>().As<IProductService>().InstancePerLifetimeScope();

            // Repositories have the same lifetime as the services, so a service and the repository
            // it is given always come from the same scope.
            builder.RegisterType<AggregatedRepository>().As<IAggregatedRepository>().InstancePerLifetimeScope();
            builder.RegisterType<CompanyRepository>().As<ICompanyRepository>().InstancePerLifetimeScope();
            builder.RegisterType<HistoryRepository>().As<IHistoryRepository>().InstancePerLifetimeScope();
            builder.RegisterType<ImportLogRepository>().As<IImportLogRepository>().InstancePerLifetimeScope();
            builder.RegisterType<ImportRepository>().As<IImportRepository>().InstancePerLifetimeScope();
            builder.RegisterType<InvoiceRepository>().As<IInvoiceRepository>().InstancePerLifetimeScope();
            builder.RegisterType<MobileRepository>().As<IMobileRepository>().InstancePerLifetimeScope();
            builder.RegisterType<NormalizedRepository>().As<INormalizedRepository>().InstancePerLifetimeScope();
            builder.RegisterType<ProductRepository>().As<IProductRepository>().InstancePerLifetimeScope();
        }
    }
}
