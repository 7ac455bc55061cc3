/*
 * Registers NumberCentralClient and WLConfigClient against their interfaces in Autofac, creating a
 * new instance for every resolution.
 */
using ApiClients.NumberCentralAPI;
using Autofac;
using DependencyInjection;

namespace jalvoTra
{
    internal class NumberCentralClientConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<NumberCentralClient>().As<INumberCentralClient>().InstancePerDependency();
            builder.RegisterType<WLConfigClient>().As<IWLConfigClient>().InstancePerDependency();
        }
    }
}
