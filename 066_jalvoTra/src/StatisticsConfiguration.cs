/*
 * Registers five statistics API clients, among them CDRClient, CDRMobileClient and the queue
 * report and callback clients, each against its interface in the Autofac container.
 * InstancePerDependency gives every resolve a fresh client, so consumers share no instance.
 */
using Autofac;
using DependencyInjection;
using ApiClients.StatisticsAPI;
using ApiClients.StatisticsAPI.Interfaces;

namespace jalvoTra
{
    class StatisticsConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<CDRMobileClient>().As<ICDRMobileClient>().InstancePerDependency();
            builder.RegisterType<CDRClient>().As<ICDRClient>().InstancePerDependency();
            builder.RegisterType<QueueCallbackClient>().As<IQueueCallbackClient>().InstancePerDependency();
            builder.RegisterType<QueueReportClient>().As<IQueueReportClient>().InstancePerDependency();
            builder.RegisterType<MobileConsumptionClient>().As<IMobileConsumptionClient>().InstancePerDependency();
        }
    }
}
