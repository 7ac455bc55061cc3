/*
 * Registers the mobile client under its interface.
 */
using ApiClients.MobileAPI;
using Autofac;
using DependencyInjection;

namespace jalvoTra.Configuration
{
    public class MobileAPIClientConfiguration : IIocConfiguration
    {
        public void RegisterIoC(Autofac.ContainerBuilder builder)
        {
            // A new client is created on every resolve.
            builder.RegisterType<MobileClient>().As<IMobileClient>().InstancePerDependency();
        }
    }
}
