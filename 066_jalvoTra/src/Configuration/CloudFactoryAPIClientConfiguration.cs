/*
 * Maps each CloudFactory API client interface to its concrete class in the Autofac builder. Every
 * registration is per dependency, so each consumer receives its own fresh instance.
 */
using Autofac;
using DependencyInjection;
using ApiClients.CloudFactoryAPI;
using ApiClients.CloudFactoryAPI.Interfaces;

namespace jalvoTra.Configuration
{
    public class CloudFactoryAPIClientConfiguration : IIocConfiguration
    {
        /// <summary>
        /// The registrations apply only once the caller builds the container from this builder. If
        /// another module registers one of these interfaces again, Autofac resolves the later
        /// registration by default.
        /// </summary>
        public void RegisterIoC(ContainerBuilder builder)
        {
            // CustomerClient and ICustomerClient here come from the CloudFactory namespace;
            // VelroRaAPIClientConfiguration registers a type with the same name from its own
            // namespace.
            builder.RegisterType<CloudFactoryTokenClient>().As<ICloudFactoryTokenClient>().InstancePerDependency();
            builder.RegisterType<CustomerClient>().As<ICustomerClient>().InstancePerDependency();
            builder.RegisterType<ProductCloudFactoryMappingClient>().As<IProductCloudFactoryMappingClient>().InstancePerDependency();
            builder.RegisterType<SupportDataClient>().As<ISupportDataClient>().InstancePerDependency();
            builder.RegisterType<DeveloperClient>().As<IDeveloperClient>().InstancePerDependency();
            builder.RegisterType<CompanyCloudFactoryMappingClient>().As<ICompanyCloudFactoryMappingClient>().InstancePerDependency();
        }
    }
}
