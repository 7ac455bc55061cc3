using Autofac;
using DependencyInjection;
using LocalCaching.Interfaces;

namespace LocalCaching
{
    /// <summary>
    /// Registers the one cache the whole program shares.
    /// </summary>
    public class CachingConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<APICaching>().As<IAPICaching>().SingleInstance();
        }
    }
}
