/*
 * Registers the reseller status API clients, ResellerMobileClient and LorvaNoCallLogClient, with
 * Autofac, one new instance per dependency.
 */
using Autofac;
using DependencyInjection;
using ApiClients.ResellerStatusAPI;
using ApiClients.ResellerStatusAPI.Interfaces;

namespace jalvoTra.Configuration
{
    public class ResellerStatusAPIClientConfiguration : IIocConfiguration
    {
        /// <summary>
        /// Each interface is registered once, so Autofac has exactly one implementation to return.
        /// </summary>
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<ResellerMobileClient>().As<IResellerMobileClient>().InstancePerDependency();
            builder.RegisterType<LorvaNoCallLogClient>().As<ILorvaNoCallLogClient>().InstancePerDependency();
        }
    }
}
