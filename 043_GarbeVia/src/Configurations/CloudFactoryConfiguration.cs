using Autofac;
using DependencyInjection;
using GarbeVia.Interfaces;
using GarbeVia.Interfaces.Services;
using GarbeVia.Services;
using GarbeVia.ViewModels;
using GarbeVia.ViewModels.Dialogs;

namespace GarbeVia.Configurations;

/// <summary>
/// Registers the distributor screens. The API clients come from the shell's
/// CloudFactoryAPIClientConfiguration; the window manager, event aggregator, configuration, mapper
/// and dialog handler from the shell and the other modules.
/// </summary>
public class CloudFactoryConfiguration : IIocConfiguration
{
    public void RegisterIoC(ContainerBuilder builder)
    {
        builder.RegisterType<CustomerSubscriptionListViewModel>().InstancePerLifetimeScope();
        builder.RegisterType<CustomerSubscriptionDetailViewModel>().InstancePerLifetimeScope();
        builder.RegisterType<ProductCloudFactoryMappingListViewModel>().InstancePerLifetimeScope();
        builder.RegisterType<ProductCloudFactoryMappingDetailViewModel>().InstancePerLifetimeScope();
        builder.RegisterType<CloudFactoryTokenDetailViewModel>().InstancePerLifetimeScope();

        builder.RegisterType<CustomerService>().As<ICustomerService>().SingleInstance();
        builder.RegisterType<ProductCloudFactoryMappingService>().As<IProductCloudFactoryMappingService>().SingleInstance();
        builder.RegisterType<CloudFactoryTokenService>().As<ICloudFactoryTokenService>().SingleInstance();

        builder.RegisterType<BraraLiaDialog>().As<IBraraLiaDialog>().InstancePerLifetimeScope();
    }
}
