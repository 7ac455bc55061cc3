using Autofac;

namespace DependencyInjection
{
    /// <summary>
    /// A part's module: adds that part's registrations to the shell's container builder.
    /// </summary>
    public interface IIocConfiguration
    {
        void RegisterIoC(ContainerBuilder builder);
    }
}
