/*
 * Registers the mobile module's repositories, services, view models and dialog service with an
 * Autofac container builder through the IIocConfiguration hook. Lifetimes fall into three groups.
 * Repositories, services and the presentation converter are created once for the whole container.
 * The list, details and warning view models and the dialog service are created once per lifetime
 * scope. Each dialog view model is created anew for every resolve.
 */
using Mobiles.ViewModels;
using Mobiles.Dialogs;
using Autofac;
using DependencyInjection;
using Mobiles.Model;
using Mobiles.Presentation;
using Mobiles.ViewModels.Dialogs;

namespace Mobiles.Configuration
{
    public class MobilesConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            // A single instance means every consumer in every scope receives the same repository
            // object, so anything it holds is shared.
            builder.RegisterType<MobileRepository>().As<IMobileRepository>().SingleInstance();
            builder.RegisterType<SimCardRepository>().As<ISimCardRepository>().SingleInstance();
            // Within one lifetime scope every request returns the same view model; another scope
            // gets its own.
            builder.RegisterType<MobileListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<MobileDetailsViewModel>().AsSelf().InstancePerLifetimeScope();
            // Consumers asking for IMobileDialog get Dialog, one per lifetime scope, sharing its
            // lifetime with the list and details view models above.
            builder.RegisterType<Dialog>().As<IMobileDialog>().InstancePerLifetimeScope();
            // The converter is registered twice, and Autofac keeps one shared instance per
            // registration. The object resolved as IPresentationDataConverter<Mobile> and the one
            // resolved as IMobileService are therefore two separate instances with separate state.
            builder.RegisterType<MobilePresentationConverter>().As<IPresentationDataConverter<Mobile>>().SingleInstance();
            builder.RegisterType<MobilePresentationConverter>().As<IMobileService>().SingleInstance();
            builder.RegisterType<SimCardWarningRepository>().As<ISimCardWarningRepository>().SingleInstance();
            builder.RegisterType<SimCardWarningListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<NetworkLogRepository>().As<INetworkLogRepository>().SingleInstance();
            builder.RegisterType<NetworkLogService>().As<INetworkLogService>().SingleInstance();
            builder.RegisterType<EventTypeRepository>().As<IEventTypeRepository>().SingleInstance();
            // The dialog view models Dialog takes from the container, a new one for each dialog.
            builder.RegisterType<AcceptExportViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<ErrorsContinueDialogViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<ErrorsDialogViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<GroupUpdateViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<HistoryViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<InputDialogViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<InternalPortMobileViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<ListMobilesViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<MobileEventViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<MobilesUpdatedViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<MoveMobileViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<MsisdnSearchViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<NetworkUpdateLogViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<NumberSearchDialogViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<ProgressListViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<RejectExportViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<SelectCardsViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<SelectDateViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<UpdateMobileFileViewModel>().AsSelf().InstancePerDependency();
        }
    }
}
