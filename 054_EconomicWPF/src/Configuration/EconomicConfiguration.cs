using Autofac;
using DependencyInjection;
using EconomicWPF.Repositories;
using EconomicWPF.Services;
using EconomicWPF.ViewModels;

namespace EconomicWPF.Configuration
{
    /// <summary>
    /// Autofac registrations for the Economic product and invoice lists. The API clients, the
    /// company client, the dialog handler and the mapper are registered by the main program.
    /// </summary>
    public class EconomicConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<EconomicProductListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<EconomicInvoiceListViewModel>().AsSelf().InstancePerLifetimeScope();

            builder.RegisterType<ProductService>().As<IProductService>().SingleInstance();
            builder.RegisterType<ProductRepository>().As<IProductRepository>().SingleInstance();
        }
    }
}
