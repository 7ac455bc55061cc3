using Autofac;
using DependencyInjection;
using PersonalAccessTokens.Dialogs;
using PersonalAccessTokens.ViewModels;

namespace PersonalAccessTokens.Configuration
{
    /// <summary>
    /// Registers the token screen and its dialogs. The API clients, window manager, event
    /// aggregator, token manager and dialog handler come from the shell's and other modules.
    /// </summary>
    public class PersonalAccessTokenConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<PersonalAccessTokenViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<PATDialog>().As<IPATDialog>().InstancePerLifetimeScope();
        }
    }
}
