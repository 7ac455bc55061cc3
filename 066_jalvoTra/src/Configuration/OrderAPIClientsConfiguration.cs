/*
 * Registers the four order API clients, for product groups, order types, products and orders,
 * under their interfaces.
 */
using ApiClients.OrderAPI;
using Autofac;
using DependencyInjection;

namespace jalvoTra.Configuration
{
    public class OrderAPIClientsConfiguration : IIocConfiguration
    {
        /// <summary>
        /// Each one is InstancePerDependency, so each consumer gets its own client object.
        /// </summary>
        public void RegisterIoC(Autofac.ContainerBuilder builder)
        {
            builder.RegisterType<ProductGroupClient>().As<IProductGroupClient>().InstancePerDependency();
            builder.RegisterType<OrderTypeClient>().As<IOrderTypeClient>().InstancePerDependency();
            builder.RegisterType<ProductClient>().As<IProductClient>().InstancePerDependency();
            builder.RegisterType<OrderClient>().As<IOrderClient>().InstancePerDependency();
        }
    }
}
