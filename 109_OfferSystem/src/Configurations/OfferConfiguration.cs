/*
 * Registers the offer module's view models and services with an Autofac container builder, so
 * callers resolve them instead of constructing them. View models are registered under their own
 * concrete type with one instance per lifetime scope. Services are exposed only through their
 * interfaces and, with one exception, shared as a single container-wide instance. RegisterIoC must
 * run on the builder before it is built, because registrations added afterwards are not seen by
 * that container.
 */
using Autofac;
using DependencyInjection;
using OfferSystem.Interfaces;
using OfferSystem.Interfaces.Services;
using OfferSystem.Services;
using OfferSystem.ViewModels;
using OfferSystem.ViewModels.Dialogs;

namespace OfferSystem.Configurations
{
    /// <summary>
    /// Implements IIocConfiguration, which gives this module one RegisterIoC entry point for adding
    /// its registrations to a shared ContainerBuilder.
    /// </summary>
    public class OfferConfiguration : IIocConfiguration
    {
        /// <summary>
        /// Each entry pairs an implementation with the type it is looked up by and its lifetime. No
        /// service type is registered twice here. If a second registration for the same interface
        /// were added, Autofac would return the last one.
        /// </summary>
        public void RegisterIoC(ContainerBuilder builder)
        {
            // ViewModels
            builder.RegisterType<OfferDetailViewModel>().AsSelf().InstancePerLifetimeScope();
            // AsSelf means these view models can be requested only by their concrete class. With
            // InstancePerLifetimeScope, two resolves of OfferListViewModel in the same scope
            // return the same object, while a new child scope gets a fresh one.
            builder.RegisterType<OfferListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<TemplateListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<TemplateDetailViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<OfferStatusListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<OfferStatusDetailViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<OfferTypeListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<OfferTypeDetailViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<PlaceholderListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<PlaceholderDetailViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<CustomPlaceholderListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<CustomPlaceholderDetailViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<CreateOfferContractViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<VoidOfferContractViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<OfferContractDetailViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<ContractRecipientListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<ContractRecipientDetailViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<OfferTypeConfigListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<OfferTypeConfigDetailViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<WhitelabelContractConfigurationDetailViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<TemplateTypeListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<TemplateTypeDetailViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<OfferContractListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<TemplateTypeSortViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<EmployeeSignerListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<EmployeeSignerDetailViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<SignerTextListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<SignerTextDetailViewModel>().AsSelf().InstancePerLifetimeScope();

            // Services
            builder.RegisterType<OfferTypeService>().As<IOfferTypeService>().SingleInstance();
            // As<T> replaces the default registration by concrete type, so these services are
            // reachable only through their interface. SingleInstance creates each one on first
            // resolve and hands the same object to every scope, so any state it keeps is shared
            // application-wide.
            builder.RegisterType<OfferStatusService>().As<IOfferStatusService>().SingleInstance();
            builder.RegisterType<OfferService>().As<IOfferService>().SingleInstance();
            builder.RegisterType<TemplateService>().As<ITemplateService>().SingleInstance();
            builder.RegisterType<TemplateProductGroupService>().As<ITemplateProductGroupService>().SingleInstance();
            builder.RegisterType<PlaceholderService>().As<IPlaceholderService>().SingleInstance();
            builder.RegisterType<CustomPlaceholderService>().As<ICustomPlaceholderService>().SingleInstance();
            // OfferDialogs is the only service kept per lifetime scope, like the view models.
            // Autofac resolves a singleton's dependencies from the root scope, so a singleton
            // taking IOfferDialogs would hold the root scope's instance.
            builder.RegisterType<OfferDialogs>().As<IOfferDialogs>().InstancePerLifetimeScope();
            builder.RegisterType<OfferContractService>().As<IOfferContractService>().SingleInstance();
            builder.RegisterType<ContractConfigurationService>().As<IContractConfigurationService>().SingleInstance();
            builder.RegisterType<ContractRecipientService>().As<IContractRecipientService>().SingleInstance();
            builder.RegisterType<ContractSyncService>().As<IContractSyncService>().SingleInstance();
            builder.RegisterType<OfferTypeConfigService>().As<IOfferTypeConfigService>().SingleInstance();
            builder.RegisterType<WhitelabelInvitationService>().As<IWhitelabelInvitationService>().SingleInstance();
            builder.RegisterType<TemplateTypeService>().As<ITemplateTypeService>().SingleInstance();
            builder.RegisterType<EmployeeSignerService>().As<IEmployeeSignerService>().SingleInstance();
            builder.RegisterType<SignerTextService>().As<ISignerTextService>().SingleInstance();
        }
    }
}
