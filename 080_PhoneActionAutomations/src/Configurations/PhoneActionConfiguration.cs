using Autofac;
using DependencyInjection;
using PhoneActionAutomations.Interfaces;
using PhoneActionAutomations.Interfaces.Services;
using PhoneActionAutomations.Services;
using PhoneActionAutomations.ViewModels;

namespace PhoneActionAutomations.Configurations
{
    /// <summary>
    /// Registers the phone automation services, dialog and view models. The API clients
    /// (IPhoneAutomationClient, IActionLogClient, IPhoneAutomationHistoryClient, IEmployeeClient,
    /// IMobileClient, ISIPExtensionSystemClient), IConfiguration, IEventAggregator, IWindowManager,
    /// IDialogHandler and IMapper come from the host and the other modules.
    /// </summary>
    public class PhoneActionConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<PhoneAutomationService>().As<IPhoneAutomationService>().InstancePerDependency();
            builder.RegisterType<ActionLogService>().As<IActionLogService>().InstancePerDependency();
            builder.RegisterType<PhoneAutomationHistoryService>().As<IPhoneAutomationHistoryService>().InstancePerDependency();
            builder.RegisterType<PhoneActionDialog>().As<IPhoneActionDialog>().InstancePerLifetimeScope();

            builder.RegisterType<PhoneAutomationListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<PhoneAutomationDetailViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<PhoneAutomationDetailListViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<ActionLogListViewModel>().AsSelf().InstancePerLifetimeScope();
        }
    }
}
