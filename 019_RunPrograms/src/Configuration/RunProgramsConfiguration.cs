using Autofac;
using DependencyInjection;
using RunPrograms.ViewModels;

namespace RunPrograms.Configuration
{
    /// <summary>
    /// Registers the run-program screens. Their repository is not registered: the list form
    /// creates it and hands it to the screens. TranslateStringConverter is registered by the shell.
    /// </summary>
    public class RunProgramsConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<RunProgramsListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<RunProgramDetailsViewModel>().AsSelf().InstancePerLifetimeScope();
        }
    }
}
