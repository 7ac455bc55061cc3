/*
 * Registers two SIP extension clients, for the extension system and extension state, under their
 * interfaces.
 */
using ApiClients.SIPExtensionSystemAPI;
using Autofac;
using DependencyInjection;

namespace jalvoTra.Configuration
{
    public class SIPExtensionSystemAPIClientConfiguration : IIocConfiguration
    {
        public void RegisterIoC(Autofac.ContainerBuilder builder)
        {
            // A new client is created on every resolve.
            builder.RegisterType<SIPExtensionSystemClient>().As<ISIPExtensionSystemClient>().InstancePerDependency();
            builder.RegisterType<SIPExtensionStateClient>().As<ISIPExtensionStateClient>().InstancePerDependency();
        }
    }
}
