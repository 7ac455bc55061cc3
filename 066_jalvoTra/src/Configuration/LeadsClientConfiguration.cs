/*
 * Registers LeadsClient from the marketing service API as ILeadsClient, with a new instance per
 * dependency.
 */
using Autofac;
using DependencyInjection;
using ApiClients.MarketingServiceAPI;

namespace jalvoTra.Configuration
{
    public class LeadsClientConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<LeadsClient>().As<ILeadsClient>().InstancePerDependency();
        }
    }
}
