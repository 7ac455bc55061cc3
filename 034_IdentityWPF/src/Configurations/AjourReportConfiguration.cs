using Autofac;
using DependencyInjection;

namespace IdentityWPF.Configurations
{
    /// <summary>
    /// Module for the Ajour reports; the shell also names this type to have AutoMapper scan this
    /// assembly. No Ajour report screen or service is part of this assembly, so there is nothing
    /// for it to register.
    /// </summary>
    public class AjourReportConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
        }
    }
}
