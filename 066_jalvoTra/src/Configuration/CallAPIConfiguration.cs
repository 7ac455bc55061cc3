/*
 * Registers CallClient as the ICallClient implementation with Autofac, creating a new instance on
 * every resolve.
 */
using ApiClients.CallAPI;
using ApiClients.CallAPI.Interfaces;
using Autofac;
using DependencyInjection;

namespace jalvoTra.Configuration
{
    public class CallAPIConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<CallClient>().As<ICallClient>().InstancePerDependency();
        }
    }
}
