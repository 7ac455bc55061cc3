/*
 * Registers the release-notes client in Autofac, creating a new instance for each resolution.
 */
using ApiClients.ReleaseNotesAPI;
using Autofac;
using DependencyInjection;

namespace jalvoTra
{
    class ErpServiceConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<ReleaseNotesClient>().As<IReleaseNotesClient>().InstancePerDependency();
        }
    }
}
