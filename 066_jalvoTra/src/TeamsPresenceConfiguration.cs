using ApiClients.TeamsPresenceAPI;
using Autofac;
using DependencyInjection;

namespace jalvoTra
{
    /// <summary>
    /// For registration of TeamsPresence API into IoC container
    /// </summary>
    public class TeamsPresenceConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            // A new tenant client is created on each resolve.
            builder.RegisterType<CompanyTenantClient>().As<ICompanyTenantClient>().InstancePerDependency();
        }
    }
}
