/*
 * Registers the dialog services with Autofac: one IDialogHandler per lifetime scope, and a new
 * HistoryViewModel each time one is resolved.
 */
using Autofac;
using DependencyInjection;
using WPFDialogs.Interfaces;
using WPFDialogs.ViewModels;

namespace WPFDialogs.Configuration
{
    public class DialogConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<DialogHandler>().As<IDialogHandler>().InstancePerLifetimeScope();

            builder.RegisterType<HistoryViewModel>().AsSelf().InstancePerDependency();
        }
    }
}
