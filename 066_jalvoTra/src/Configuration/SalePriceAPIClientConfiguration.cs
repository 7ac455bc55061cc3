/*
 * Registers six sale price clients under their interfaces. These cover reference tables, reference
 * functions, sale prices, support data, data exchange and prices.
 */
using ApiClients.SalePricesAPI;
using ApiClients.SalePricesAPI.Interfaces;
using Autofac;
using DependencyInjection;

namespace jalvoTra.Configuration
{
    public class SalePriceAPIClientConfiguration : IIocConfiguration
    {
        /// <summary>
        /// Each one is InstancePerDependency, so every resolve gets a separate client, and the
        /// interfaces must be used to resolve them.
        /// </summary>
        public void RegisterIoC(Autofac.ContainerBuilder builder)
        {
            builder.RegisterType<SalePriceReferenceTableClient>().As<ISalePriceReferenceTableClient>().InstancePerDependency();
            builder.RegisterType<SalePriceReferenceFunctionClient>().As<ISalePriceReferenceFunctionClient>().InstancePerDependency();
            builder.RegisterType<SalePriceClient>().As<ISalePriceClient>().InstancePerDependency();
            builder.RegisterType<SupportDataClient>().As<ISupportDataClient>().InstancePerDependency();
            builder.RegisterType<SalePriceDataExchangeClient>().As<ISalePriceDataExchangeClient>().InstancePerDependency();
            builder.RegisterType<PriceClient>().As<IPriceClient>().InstancePerDependency();
        }
    }
}
