using Autofac;
using DependencyInjection;
using Warehouse.Services;
using Warehouse.ViewModels;

namespace Warehouse.Configurations
{
    /// <summary>
    /// Registers the warehouse list screens, their services and the invoice dialog handler. The
    /// warehouse API clients (IWarehouseStatisticsClient, IWarehousePurchaseOrderClient),
    /// IConfiguration, IEventAggregator, IWindowManager and IDialogHandler come from the host and
    /// the other modules. The create invoice dialog is built by the dialog handler, not resolved.
    /// </summary>
    public class WarehouseConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<PurchaseInvoiceListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<PurchaseStatisticListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<SaleStatisticListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<StorageCardListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<SummedPurchaseStatisticListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<TransactionsListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<UniqueWareHistoryListViewModel>().AsSelf().InstancePerLifetimeScope();

            builder.RegisterType<StatisticService>().As<IStatisticService>().InstancePerLifetimeScope();
            builder.RegisterType<PurchaseOrderService>().As<IPurchaseOrderService>().InstancePerLifetimeScope();
            builder.RegisterType<WarehouseDialogHandler>().As<IWarehouseDialogHandler>().InstancePerLifetimeScope();
        }
    }
}
