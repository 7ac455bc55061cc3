using Autofac;
using DependencyInjection;
using EventManagement.Services;
using EventManagement.ViewModels;

namespace EventManagement.Configurations
{
    /// <summary>
    /// Registers the event type screens: the service is a singleton, view models and the dialog
    /// facade live once per lifetime scope.
    /// </summary>
    public class EventManagementConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<EventManagementViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<EventManagementTypeViewModel>().AsSelf().InstancePerLifetimeScope();

            builder.RegisterType<EventTypeService>().As<IEventTypeService>().SingleInstance();
            builder.RegisterType<EventManagementDialog>().As<IEventManagementDialog>().InstancePerLifetimeScope();
        }
    }
}
