using Autofac;
using DependencyInjection;
using NumberCentral.Dialogs;
using NumberCentral.Interfaces;
using NumberCentral.Services;
using NumberCentral.ViewModels;

namespace NumberCentral.Configuration
{
    /// <summary>
    /// Registers the number central screens, their dialog opener and the WL config service. The API
    /// clients (INumberCentralClient, IWLConfigClient, IWLClient, ICompanyClient, IERPCompanyClient),
    /// IConfiguration, IEventAggregator, IWindowManager, IDialogHandler, ITokenManager and IMapper
    /// come from the host and the other modules.
    /// </summary>
    public class NumberCentralConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<NumbersOverviewViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<SalesNumberOverviewViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<WLConfigListViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<NumberSearchViewModel>().AsSelf().InstancePerDependency();

            builder.RegisterType<Dialog>().As<INumberCentralDialog>().InstancePerDependency();
            builder.RegisterType<WLConfigService>().As<IWLConfigService>().InstancePerDependency();
        }
    }
}
