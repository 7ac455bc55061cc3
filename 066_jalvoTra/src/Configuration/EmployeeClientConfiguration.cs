/*
 * Registers the IdentityAPI employee client under its interface, with a new instance per resolve.
 */
using ApiClients.EmployeeAPI;
using Autofac;
using DependencyInjection;

namespace jalvoTra.Configuration
{
    public class EmployeeClientConfiguration : IIocConfiguration
    {
        public void RegisterIoC(Autofac.ContainerBuilder builder)
        {
            // The full global:: path is needed because the using directive imports the EmployeeAPI
            // types of the same names.
            builder.RegisterType<global::ApiClients.IdentityAPI.EmployeeClient>().As<global::ApiClients.IdentityAPI.IEmployeeClient>().InstancePerDependency();
        }
    }
}
