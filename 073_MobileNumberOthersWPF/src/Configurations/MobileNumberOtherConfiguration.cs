using Autofac;
using DependencyInjection;
using MobileNumberOthersWPF.Interfaces;
using MobileNumberOthersWPF.Interfaces.Repositories;
using MobileNumberOthersWPF.Interfaces.Services;
using MobileNumberOthersWPF.Repositories;
using MobileNumberOthersWPF.Services;
using MobileNumberOthersWPF.ViewModels;

namespace MobileNumberOthersWPF.Configurations
{
    /// <summary>
    /// Autofac registrations for the other-mobile-number screens. IConfiguration, IEventAggregator,
    /// IWindowManager, IDialogHandler, HttpClient and IMapper come from the shell; IEmployeeClient
    /// (Employees.Repositories.Interfaces) from the Employees module.
    /// </summary>
    public class MobileNumberOtherConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<MobileNumberOtherListViewModel>().AsSelf().InstancePerLifetimeScope();
            // 066's list window hosts the detail pane through the container.
            builder.RegisterType<MobileNumberOtherDetailViewModel>().AsSelf().InstancePerLifetimeScope();

            builder.RegisterType<MobileNumberDialogHandler>().As<IMobileNumberDialogHandler>().InstancePerLifetimeScope();

            builder.RegisterType<MobileNumberOtherRepository>().As<IMobileNumberOtherRepository>().SingleInstance();
            builder.RegisterType<MobileNumberOtherService>().As<IMobileNumberOtherService>().SingleInstance();
        }
    }
}
