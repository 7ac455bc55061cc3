using ApiClients.SelnoNexAPI;
using Autofac;
using DependencyInjection;

namespace jalvoTra.Configuration
{
    /// <summary>
    /// Registers the SelnoNex client, with one new instance per resolve.
    /// </summary>
    public class SelnoNexAPIClientConfiguration : IIocConfiguration
    {
        public void RegisterIoC(Autofac.ContainerBuilder builder)
        {
            builder.RegisterType<SelnoNexClient>().As<ISelnoNexClient>().InstancePerDependency();
        }
    }
}
