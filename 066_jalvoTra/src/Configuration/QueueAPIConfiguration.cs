/*
 * Registers QueueClient as the IQueueClient implementation in Autofac, with a fresh instance per
 * resolve.
 */
using ApiClients.QueueAPI;
using ApiClients.QueueAPI.Interfaces;
using Autofac;
using DependencyInjection;

namespace jalvoTra.Configuration
{
    public class QueueAPIConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<QueueClient>().As<IQueueClient>().InstancePerDependency();
        }
    }
}
