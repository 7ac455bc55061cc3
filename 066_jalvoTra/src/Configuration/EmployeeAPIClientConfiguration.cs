/*
 * Registers the EmployeeAPI EmployeeClient under its interface, with a new instance per resolve.
 */
using ApiClients.EmployeeAPI;
using Autofac;
using DependencyInjection;

namespace jalvoTra.Configuration
{
    public class EmployeeAPIClientConfiguration : IIocConfiguration
    {
        public void RegisterIoC(Autofac.ContainerBuilder builder)
        {
            // The global:: path keeps this interface apart from the IdentityAPI interface of the
            // same name.
            builder.RegisterType<EmployeeClient>().As<global::ApiClients.EmployeeAPI.IEmployeeClient>().InstancePerDependency();
        }
    }
}
