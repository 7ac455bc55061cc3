using Autofac;
using DependencyInjection;
using MobileCIDPlanner.Interfaces;
using MobileCIDPlanner.Interfaces.Services;
using MobileCIDPlanner.ViewModels;

namespace MobileCIDPlanner.Configurations
{
    /// <summary>
    /// Registers the schedule list and detail screens, the schedule service and the edit dialog.
    /// IConfiguration, IEventAggregator, IWindowManager, IDialogHandler, IMobileClient,
    /// IMobileScheduleClient and IMapper come from the host and the other modules.
    /// </summary>
    public class MobileCIDConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<MobileScheduleListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<MobileScheduleDetailViewModel>().AsSelf().InstancePerDependency();

            builder.RegisterType<Services.MobileScheduleService>().As<IMobileScheduleService>().InstancePerDependency();
            builder.RegisterType<MobileCIDDialogHandler>().As<IMobileCIDDialogHandler>().InstancePerDependency();
        }
    }
}
