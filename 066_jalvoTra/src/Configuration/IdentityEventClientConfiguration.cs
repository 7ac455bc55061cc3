/*
 * Registers the identity event client under its interface.
 */
using ApiClients.IdentityEventClient;
using Autofac;
using DependencyInjection;

namespace jalvoTra.Configuration
{
    public class IdentityEventClientConfiguration : IIocConfiguration
    {
        public void RegisterIoC(Autofac.ContainerBuilder builder)
        {
            // A new client is created on every resolve.
            builder.RegisterType<IdentityEventClient>().As<IIdentityEventClient>().InstancePerDependency();
        }
    }
}
