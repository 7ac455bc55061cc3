/*
 * Registers the sale-price view models, services and dialog with an Autofac container builder.
 * View models and the dialog are registered per lifetime scope, so resolutions within one scope
 * share an instance and separate scopes get their own. The four services are single instances, so
 * every resolution from the container returns the same object behind its interface.
 */
using Autofac;
using DependencyInjection;
using SalePricesWPF.Interfaces;
using SalePricesWPF.Interfaces.Services;
using SalePricesWPF.Services;
using SalePricesWPF.ViewModels;
using SalePricesWPF.ViewModels.Dialogs;

namespace SalePricesWPF.Configurations
{
    public class SalePriceConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<SalePriceDataExchangeHistoryDetailViewModel>().InstancePerLifetimeScope();
            builder.RegisterType<SalePriceDataExchangeHistoryListViewModel>().InstancePerLifetimeScope();
            builder.RegisterType<SalePriceReferenceTableListViewModel>().InstancePerLifetimeScope();
            builder.RegisterType<SalePriceReferenceTableDetailViewModel>().InstancePerLifetimeScope();
            builder.RegisterType<SalePriceReferenceFunctionListViewModel>().InstancePerLifetimeScope();
            builder.RegisterType<SalePriceReferenceFunctionDetailViewModel>().InstancePerLifetimeScope();
            builder.RegisterType<SalePriceListViewModel>().InstancePerLifetimeScope();
            builder.RegisterType<SalePriceDetailViewModel>().InstancePerLifetimeScope();

            // Services are registered only as their interfaces, so resolving a concrete service
            // type directly will fail with these registrations.
            builder.RegisterType<SalePriceReferenceTableService>().As<ISalePriceReferenceTableService>().SingleInstance();
            builder.RegisterType<SalePriceReferenceFunctionService>().As<ISalePriceReferenceFunctionService>().SingleInstance();
            builder.RegisterType<SalePriceService>().As<ISalePriceService>().SingleInstance();
            builder.RegisterType<SalePriceDataExchangeService>().As<ISalePriceDataExchangeService>().SingleInstance();

            builder.RegisterType<SalePriceDialog>().As<ISalePriceDialog>().InstancePerLifetimeScope();
        }
    }
}
