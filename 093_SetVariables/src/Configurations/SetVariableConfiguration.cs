using Autofac;
using DependencyInjection;
using SetVariables.Interfaces;
using SetVariables.ViewModels;
using SetVariables.ViewModels.Dialogs;

namespace SetVariables.Configurations
{
    /// <summary>
    /// Registers the set variable list and details screens and their dialog handler. The API
    /// client (ISetVariableAPIClient), IConfiguration, IEventAggregator, IWindowManager,
    /// IDialogHandler, ITokenManager and IMapper come from the host and the other modules.
    /// </summary>
    public class SetVariableConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<SetVariableListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<SetVariableDetailsViewModel>().AsSelf().InstancePerDependency();

            builder.RegisterType<SetVariableDialogHandler>().As<ISetVariableDialog>().InstancePerLifetimeScope();
        }
    }
}
