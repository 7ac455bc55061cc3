/*
 * Registers the set variable API client under its interface, with a new instance per resolve.
 */
using ApiClients.SalePricesAPI.Interfaces;
using ApiClients.SalePricesAPI;
using Autofac;
using DependencyInjection;
using ApiClients.SetVariableServiceAPI;

namespace jalvoTra.Configuration
{
    public class SetVariableAPIClientConfiguration : IIocConfiguration
    {
        public void RegisterIoC(Autofac.ContainerBuilder builder)
        {
            // Note the casing: the class is SetvariableAPIClient, while the interface is
            // ISetVariableAPIClient.
            builder.RegisterType<SetvariableAPIClient>().As<ISetVariableAPIClient>().InstancePerDependency();
        }
    }
}
