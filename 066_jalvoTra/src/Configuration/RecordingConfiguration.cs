/*
 * Binds IRecordingClient to RecordingClient in the Autofac builder, creating a new client for
 * every dependency.
 */
using ApiClients.RecordingAPI;
using ApiClients.RecordingAPI.Interfaces;
using Autofac;
using DependencyInjection;

namespace jalvoTra.Configuration
{
    public class RecordingConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<RecordingClient>()
                   .As<IRecordingClient>()
                   .InstancePerDependency();
        }
    }
}
