using Autofac;
using DependencyInjection;
using GarvoMex.Services;
using GarvoMex.ViewModels;

namespace GarvoMex.Configurations
{
    /// <summary>
    /// Registers the billing import screens, their services and the mapping dialog factory. The
    /// API client (ITaldeFenClient), IConfiguration, IEventAggregator, IWindowManager,
    /// IDialogHandler and IMapper come from the host and the other modules.
    /// </summary>
    public class TaldeFenConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<ImportLogsViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<CdrDataViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<SalesDataViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<ProductMappingViewModel>().AsSelf().InstancePerLifetimeScope();

            builder.RegisterType<BillingDataService>().As<IBillingDataService>().SingleInstance();
            builder.RegisterType<ImportService>().As<IImportService>().SingleInstance();
            builder.RegisterType<NormalizationService>().As<INormalizationService>().SingleInstance();
            builder.RegisterType<ProductService>().As<IProductService>().SingleInstance();

            builder.RegisterType<ZenranixBillingDialogFactory>().As<IZenranixBillingDialogFactory>().InstancePerLifetimeScope();
        }
    }
}
