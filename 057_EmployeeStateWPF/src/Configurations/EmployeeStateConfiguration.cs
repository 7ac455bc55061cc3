using Autofac;
using DependencyInjection;
using EmployeeStateWPF.Interfaces.Services;
using EmployeeStateWPF.Services;
using EmployeeStateWPF.ViewModels;

namespace EmployeeStateWPF.Configurations
{
    /// <summary>
    /// Registers the employee state and schedule screens and their services. The API clients
    /// (IEmployeeStateClient, IStateClient, IEmployeeScheduleClient, IEmployeeClient) are
    /// registered by the host.
    /// </summary>
    public class EmployeeStateConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<EmployeeStateListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<EmployeeScheduleListViewModel>().AsSelf().InstancePerLifetimeScope();

            builder.RegisterType<EmployeeStateService>().As<IEmployeeStateService>().InstancePerDependency();
            builder.RegisterType<EmployeeScheduleService>().As<IEmployeeScheduleService>().InstancePerDependency();
        }
    }
}
