using ApiClients.ErpAPI;
using Autofac;
using DependencyInjection;

namespace jalvoTra.Configuration
{
    /// <summary>
    /// Registerar clienten för ErpAPI i builder.
    /// </summary>
    public class ErpAPIClientConfiguration : IIocConfiguration
    {
        /// <summary>
        /// The ERP client is transient, so each consumer receives a fresh instance.
        /// </summary>
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<ErpClient>().As<IErpClient>().InstancePerDependency();
        }
    }
}
