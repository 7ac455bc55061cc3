using Autofac;
using DDI.Interfaces;
using DDI.Interfaces.Repositories;
using DDI.Interfaces.Services;
using DDI.Repositories;
using DDI.Services;
using DDI.ViewModels;
using DependencyInjection;

namespace DDI.Configuration
{
    /// <summary>
    /// Autofac registrations for the DDI screens. IConfiguration, IEventAggregator, IWindowManager,
    /// IDialogHandler, IDDIClient, IWLClient, HttpClient and IMapper come from the shell;
    /// IERPCompanyClient, ICompanyAnonymousCallsClient, ITokenManager and IEmployeeClient from the
    /// other modules.
    /// </summary>
    public class DDIConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<DDIListViewModel>().AsSelf().InstancePerLifetimeScope();
            // 066's list window hosts the detail pane through the container.
            builder.RegisterType<DDIDetailViewModel>().AsSelf().InstancePerLifetimeScope();

            builder.RegisterType<DDIDialogHandler>().As<IDDIDialog>().InstancePerLifetimeScope();

            builder.RegisterType<DDIService>().As<IDDIService>().SingleInstance();
            builder.RegisterType<HistoryService>().As<IHistoryService>().SingleInstance();

            builder.RegisterType<PortingAPIRepository>().As<IPortingAPIRepository>().SingleInstance();
            builder.RegisterType<PortingAPIService>().As<IPortingAPIService>().SingleInstance();
            builder.RegisterType<OCHAPIRepository>().As<IOCHAPIRepository>().SingleInstance();
            builder.RegisterType<OCHAPIService>().As<IOCHAPIService>().SingleInstance();
        }
    }
}
