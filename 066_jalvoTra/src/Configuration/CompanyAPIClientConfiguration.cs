/*
 * Registers the company service API clients with Autofac. Each is per dependency, so every
 * injection builds a new instance.
 */
using Autofac;
using DependencyInjection;
using ApiClients.CompanyServiceAPI;

namespace jalvoTra.Configuration
{
    public class CompanyAPIClientConfiguration : IIocConfiguration
    {
        /// <summary>
        /// Registration order does not matter here, because each interface is registered exactly
        /// once in this method.
        /// </summary>
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<EmployeeCompanyClient>().As<IEmployeeCompanyClient>().InstancePerDependency();
            builder.RegisterType<CompanyClient>().As<ICompanyClient>().InstancePerDependency();
            builder.RegisterType<CompanyAnonymousCallsClient>().As<ICompanyAnonymousCallsClient>().InstancePerDependency();
        }
    }
}
