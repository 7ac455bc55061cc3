/*
 * Registers thirteen Economic API client types with Autofac under their interfaces. Each
 * registration is InstancePerDependency, so every resolve creates a fresh client and no consumers
 * share client state. The registrations take effect only once the container is built from this
 * builder.
 */
using ApiClients.EconomicAPI;
using Autofac;
using DependencyInjection;

namespace jalvoTra.Configuration
{
    public class EconomicAPIClientConfiguration : IIocConfiguration
    {
        /// <summary>
        /// Must run before the builder is built. If another configuration registers the same
        /// interface, Autofac's default is that the last registration wins.
        /// </summary>
        public void RegisterIoC(Autofac.ContainerBuilder builder)
        {
            // Consumers must depend on the interface, because the concrete types are not
            // registered as themselves.
            builder.RegisterType<EconomicAccountClient>().As<IEconomicAccountClient>().InstancePerDependency();
            builder.RegisterType<EconomicClient>().As<IEconomicClient>().InstancePerDependency();
            builder.RegisterType<EconomicCompanyClient>().As<IEconomicCompanyClient>().InstancePerDependency();
            builder.RegisterType<EconomicCurrenciesClient>().As<IEconomicCurrenciesClient>().InstancePerDependency();
            builder.RegisterType<EconomicCustomerClient>().As<IEconomicCustomerClient>().InstancePerDependency();
            builder.RegisterType<EconomicCustomerGroupClient>().As<IEconomicCustomerGroupClient>().InstancePerDependency();
            builder.RegisterType<EconomicJobClient>().As<IEconomicJobClient>().InstancePerDependency();
            builder.RegisterType<EconomicJobLogClient>().As<IEconomicJobLogClient>().InstancePerDependency();
            builder.RegisterType<EconomicInvoiceClient>().As<IEconomicInvoiceClient>().InstancePerDependency();
            builder.RegisterType<EconomicOrderClient>().As<IEconomicOrderClient>().InstancePerDependency();
            builder.RegisterType<EconomicPaymentTermsClient>().As<IEconomicPaymentTermsClient>().InstancePerDependency();
            builder.RegisterType<EconomicProductClient>().As<IEconomicProductClient>().InstancePerDependency();
            builder.RegisterType<EconomicReportClient>().As<IEconomicReportClient>().InstancePerDependency();
        }
    }
}
