/*
 * Registers the role node and identity API clients in the Autofac container; each resolve of
 * either interface creates a new client instance.
 */
using ApiClients.IdentityAPI;
using ApiClients.RoleNodeAPI;
using Autofac;
using DependencyInjection;

namespace jalvoTra
{
    class RoleNodesConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<RoleNodeApiClient>().As<IRoleNodeApiClient>().InstancePerDependency();
            builder.RegisterType<IdentityApiClient>().As<IIdentityApiClient>().InstancePerDependency();
        }
    }
}
