using Mobiles.ViewModels;
using Mobiles.Dialogs;
using Autofac;
using DependencyInjection;
using Mobiles.Model;
using Mobiles.Presentation;

namespace Mobiles.Configuration
{
    /// <summary>
    /// Repositories and services are singletons; view models and the dialog live once per lifetime
    /// scope.
    /// </summary>
    public class MobilesConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<MobileRepository>().As<IMobileRepository>().SingleInstance();
            builder.RegisterType<SimCardRepository>().As<ISimCardRepository>().SingleInstance();
            builder.RegisterType<MobileListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<MobileDetailsViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Dialog>().As<IMobileDialog>().InstancePerLifetimeScope();
            // Each registration creates its own singleton, so the converter and service interfaces
            // resolve to two different instances.
            builder.RegisterType<MobilePresentationConverter>().As<IPresentationDataConverter<Mobile>>().SingleInstance();
            builder.RegisterType<MobilePresentationConverter>().As<IMobileService>().SingleInstance();
            builder.RegisterType<SimCardWarningRepository>().As<ISimCardWarningRepository>().SingleInstance();
            builder.RegisterType<SimCardWarningListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<NetworkLogRepository>().As<INetworkLogRepository>().SingleInstance();
            builder.RegisterType<NetworkLogService>().As<INetworkLogService>().SingleInstance();
            builder.RegisterType<EventTypeRepository>().As<IEventTypeRepository>().SingleInstance();
        }
    }
}
