/*
 * Registers the lead module's view models, services and dialog helper with an Autofac container
 * builder. RegisterIoC only adds registrations, so it has to run on the builder before the
 * container is built, and resolving happens later through the container. View models and the
 * dialog get one instance per lifetime scope, while the data services are container-wide
 * singletons shared by every scope.
 */
using Autofac;
using DependencyInjection;
using CommonDTO;
using AutoMapper;
using WpfControls.Attributes;
using Leads.Extensions;
using WpfControls.Helpers;
using WPFDialogs;
using WPFDialogs.Interfaces;
using Telerik.Windows.Controls;

using Leads.Presentation;
using Leads.ViewModels;
using Leads.ViewModels.Dialogs;

using LeadSystem.Contracts.DTOs;
using Leads.Interfaces.Services;
using Leads.Services;
using Leads.Interfaces;






namespace Leads.Configurations
{
    public class LeadConfiguration : IIocConfiguration
    {
        /// <summary>
        /// View models are registered AsSelf, so callers resolve them by concrete type; within one
        /// lifetime scope every resolve returns the same instance, and a new scope gets a fresh
        /// one.
        /// </summary>
        public void RegisterIoC(ContainerBuilder builder)
        {
                    // ----- ViewModels ----- //

        builder.RegisterType<LeadCampaignListViewModel>().AsSelf().InstancePerLifetimeScope();
        builder.RegisterType<LeadFieldListViewModel>().AsSelf().InstancePerLifetimeScope();
        builder.RegisterType<LeadSyncLogViewModel>().AsSelf().InstancePerLifetimeScope();
        builder.RegisterType<LeadListViewModel>().AsSelf().InstancePerLifetimeScope();
        builder.RegisterType<LeadDetailViewModel>().AsSelf().InstancePerLifetimeScope();
        builder.RegisterType<AppointmentStatusListViewModel>().AsSelf().InstancePerLifetimeScope();
        builder.RegisterType<AppointmentStatusDetailViewModel>().AsSelf().InstancePerLifetimeScope();
        builder.RegisterType<SaleAppointmentViewModel>().AsSelf().InstancePerLifetimeScope();
        builder.RegisterType<ConsultantListViewModel>().AsSelf().InstancePerLifetimeScope();
        builder.RegisterType<ConsultantDetailViewModel>().AsSelf().InstancePerLifetimeScope();
        builder.RegisterType<AppointmentSyncLogViewModel>().AsSelf().InstancePerLifetimeScope();
        builder.RegisterType<WhitelabelConfigurationViewModel>().AsSelf().InstancePerLifetimeScope();


            // ----- Services ----- //

            builder.RegisterType<CampaignService>().As<ICampaignService>().SingleInstance();
            builder.RegisterType<FieldService>().As<IFieldService>().SingleInstance();
            builder.RegisterType<LeadSyncLogService>().As<ILeadSyncLogService>().SingleInstance();
            builder.RegisterType<LeadService>().As<ILeadService>().SingleInstance();
            builder.RegisterType<LeadFieldService>().As<ILeadFieldService>().SingleInstance();

            // The dialog helper sits between the two: it is resolved through ILeadDialog, with one
            // instance per lifetime scope.
            builder.RegisterType<LeadDialog>().As<ILeadDialog>().InstancePerLifetimeScope();

            builder.RegisterType<ConsultantService>().As<IConsultantService>().SingleInstance();
            builder.RegisterType<AppointmentStatusService>().As<IAppointmentStatusService>().SingleInstance();
            builder.RegisterType<AppointmentSyncLogService>().As<IAppointmentSyncLogService>().SingleInstance();
            builder.RegisterType<WhitelabelTenantService>().As<IWhitelabelTenantService>().SingleInstance();
            builder.RegisterType<SyncService>().As<ISyncService>().SingleInstance();


        }
    }
}
