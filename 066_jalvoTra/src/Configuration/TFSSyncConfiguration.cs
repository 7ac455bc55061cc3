/*
 * Registers the TFS task and project services under their interfaces.
 */
using ApiClients.TFSSyncAPI;
using Autofac;
using DependencyInjection;

namespace jalvoTra.Configuration
{
    public class TFSSyncConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            // A new service is created on every resolve.
            builder.RegisterType<TFSTaskService>().As<ITFSTaskService>().InstancePerDependency();
            builder.RegisterType<TFSProjectService>().As<ITFSProjectService>().InstancePerDependency();
        }
    }

}
