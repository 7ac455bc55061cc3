/*
 * Registers the contracts module's view models, services, repositories and its contract dialog
 * with an Autofac container builder, so that other classes can receive them by type. View models
 * are resolved by their own class. Services, repositories and the dialog are resolved only through
 * their interfaces. Lifetimes differ by layer: most view models and the dialog live once per
 * lifetime scope, two financing-partner view models are created anew on each resolve, and services
 * and repositories are one container-wide instance. These registrations only take effect if
 * RegisterIoC runs on the builder before the container is built.
 */
using Autofac;
using DependencyInjection;
using CustomerContracts.Repositories;
using CustomerContracts.Services;
using CustomerContracts.Model;
using CustomerContracts.ViewModels;
using CustomerContracts.ViewModels.Dialogs;
using CustomerContracts.Interfaces.Repositories;
using CustomerContracts.Interfaces.Services;

namespace CustomerContracts.Configuration
{
    public class CustomerContractsConfiguration : IIocConfiguration
    {
        /// <summary>
        /// Each interface below has exactly one registration. If a second registration of the same
        /// interface were added, Autofac would make the last one registered the default.
        /// </summary>
        public void RegisterIoC(ContainerBuilder builder)
        {
            // AsSelf with InstancePerLifetimeScope: every component resolved in the same scope
            // that asks for one of these view models gets the same instance. A new scope gets a
            // fresh one.
            builder.RegisterType<AggregatedViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<CompanyConfigurationViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<ContractListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<EconomicServiceCodeListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<ExtensionTypeProductsListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<FinancingPartnerListViewModel>().AsSelf().InstancePerLifetimeScope();
            // InstancePerDependency gives a new instance on every resolve, so two open detail or
            // history views keep separate state instead of sharing one per scope.
            builder.RegisterType<FinancingPartnerDetailViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<FinancingPartnerHistoryViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<OverdraftInvocingViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<ProductListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<ProductViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<TemplateListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<TemplateViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<WhitelabelConfigurationViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<WLSummarySettingListViewModel>().AsSelf().InstancePerLifetimeScope();

            // SingleInstance means one object serves the whole container for its lifetime, so any
            // state it keeps is shared by every scope and thread that uses it. Because As<> is
            // given, the concrete class cannot be resolved by its own type, only through the
            // interface.
            builder.RegisterType<AggregatedService>().As<IAggregatedService>().SingleInstance();
            builder.RegisterType<CDRService>().As<ICDRService>().SingleInstance();
            builder.RegisterType<CommunicationAreaService>().As<ICommunicationAreaService>().SingleInstance();
            builder.RegisterType<CompanyConfigurationService>().As<ICompanyConfigurationService>().SingleInstance();
            builder.RegisterType<CustomerContractsService>().As<ICustomerContractsService>().SingleInstance();
            builder.RegisterType<EconomicServiceCodeService>().As<IEconomicServiceCodeService>().SingleInstance();
            builder.RegisterType<ExtensionProductTypeService>().As<IExtensionProductTypeService>().SingleInstance();
            builder.RegisterType<ExtensionTypeService>().As<IExtensionTypeService>().SingleInstance();
            builder.RegisterType<FinancingPartnerService>().As<IFinancingPartnerService>().SingleInstance();
            builder.RegisterType<OverdraftReportService>().As<IOverdraftReportService>().SingleInstance();
            builder.RegisterType<ServiceCodeService>().As<IServiceCodeService>().SingleInstance();
            builder.RegisterType<ServiceFeeService>().As<IServiceFeeService>().SingleInstance();
            builder.RegisterType<TemplateService>().As<ITemplateService>().SingleInstance();
            builder.RegisterType<WhitelabelConfigurationService>().As<IWhitelabelConfigurationService>().SingleInstance();
            builder.RegisterType<WLSummarySettingsService>().As<IWLSummarySettingsService>().SingleInstance();
            
            builder.RegisterType<AggregatedRepository>().As<IAggregatedRepository>().SingleInstance();
            builder.RegisterType<DrarebexLogRepository>().As<IDrareBexLogRepository>().SingleInstance();
            builder.RegisterType<CDRRepository>().As<ICDRRepository>().SingleInstance();
            builder.RegisterType<CommunicationAreaRepository>().As<ICommunicationAreaRepository>().SingleInstance();
            builder.RegisterType<CompanyConfigurationRepository>().As<ICompanyConfigurationRepository>().SingleInstance();
            // The dialog is listed among the repositories but is scoped per lifetime scope like
            // the view models, not shared container-wide. A singleton that depends on it receives
            // the root scope's instance.
            builder.RegisterType<ContractDialog>().As<IContractDialog>().InstancePerLifetimeScope();
            builder.RegisterType<CustomerContractRepository>().As<ICustomerContractRepository>().SingleInstance();
            builder.RegisterType<EconomicServiceCodeRepository>().As<IEconomicServiceCodeRepository>().SingleInstance();
            builder.RegisterType<ExtensionProductTypeRepository>().As<IExtensionProductTypeRepository>().SingleInstance();
            builder.RegisterType<ExtensionTypeRepository>().As<IExtensionTypeRepository>().SingleInstance();
            builder.RegisterType<FinancingPartnerRepository>().As<IFinancingPartnerRepository>().SingleInstance();
            builder.RegisterType<OverdraftReportRepository>().As<IOverdraftReportRepository>().SingleInstance();
            builder.RegisterType<QueueEventRepository>().As<IQueueEventRepository>().SingleInstance();
            builder.RegisterType<ServiceCodeRepository>().As<IServiceCodeRepository>().SingleInstance();
            builder.RegisterType<ServiceFeeRepository>().As<IServiceFeeRepository>().SingleInstance();
            builder.RegisterType<TemplateRepository>().As<ITemplateRepository>().SingleInstance();
            builder.RegisterType<WhitelabelConfigurationRepository>().As<IWhitelabelConfigurationRepository>().SingleInstance();
            builder.RegisterType<WLSummarySettingsRepository>().As<IWLSummarySettingsRepository>().SingleInstance();
        }
    }
}
