using Autofac;
using AutoMapper;
using DependencyInjection;

namespace SelnoNex.Configurations
{
    /// <summary>
    /// The SelnoNex screens' module. The SelnoNex client is registered by
    /// SelnoNexAPIClientConfiguration; the list's view model (SelnoNex.ViewModels) is not part of
    /// this build, so the module has nothing of its own to register yet.
    /// </summary>
    public class SelnoNexConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
        }
    }

    /// <summary>
    /// The SelnoNex screens' mappings; none yet (its presentation classes are not part of this
    /// build).
    /// </summary>
    public class SelnoNexMappingConfiguration : Profile
    {
    }
}
