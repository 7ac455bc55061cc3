/*
 * Builds the application's single Autofac container once at startup and keeps it in a static
 * property for the rest of the process. ConfigureContainer first registers windows, dialogs and
 * API clients directly on an Autofac builder. It then puts configuration, a registry handler and
 * AutoMapper into a Microsoft service collection and copies that collection into the builder with
 * Populate. Finally each module from GetModules adds its own registrations and the container is
 * built. Autofac makes the last registration of a service its default, so this order decides which
 * registration wins when several provide the same service. AutoMapper profiles come from the
 * assemblies of a list of marker types, scanned by LoadableProfiles so that assemblies whose types
 * only partly load still contribute.
 */
using Autofac;
using Autofac.Extensions.DependencyInjection;
using AutoMapper;
using Authentication;
using BulkMailing;
using Caliburn.Micro;
using Communicator.Light.Client.DependencyInejction;
using CompanyLocationNumber.Configurations;
using CredentialManager;
using DependencyInjection;
using LocalCaching;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using jalvoTra.Authentication;
using jalvoTra.Authentication.Configuration;
using Mobiles.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using jalvoTra.Configuration;
using jalvoTra.PersonalManager;
using MobileCIDPlanner.Configurations;

namespace jalvoTra
{
    /// <summary>
    /// Process-wide holder of the container; nothing can be resolved through it until
    /// ConfigureContainer has finished building.
    /// </summary>
    public static class IOC
    {
        /// <summary>
        /// Stays null until ConfigureContainer builds it. Static callers such as Logger.Log resolve
        /// from it, so they fail if used before configuration has run.
        /// </summary>
        public static IContainer diContainer { get; private set; }

        /// <summary>
        /// Creates one instance of each listed module; ConfigureContainer calls RegisterIoC on them
        /// in list order, so for a service registered by more than one module, the one further down
        /// the list wins. Only the logger module and the token-handling HTTP client module get the
        /// configuration, and only the token-handling module also gets the service collection,
        /// which Populate has already copied into the builder by the time this runs.
        /// </summary>
        private static List<IIocConfiguration> GetModules(IConfiguration configuration, ServiceCollection services)
        {
            return new List<IIocConfiguration>()
            {
                new AuthenticationConfiguration(),
                new BulkMailingConfiguration(),
                new CallAPIConfiguration(),
                new CachingConfiguration(),
                new CDRConfiguration(),
                new ColumnFormattings.Configurations.ColumnFormattingConfiguration(),
                new CommunicatorLightConfiguration(),
                new CompanyAPIClientConfiguration(),
                new CompanyLocationNumberConfiguration(),
                new CompanyFinancialsAPIClientConfiguration(),
                new CompanyWPF.Configuration.CompanyConfiguration(),
                new CustomerContracts.Configuration.CustomerContractsConfiguration(),
                new DDI.Configuration.DDIConfiguration(),
                new WPFDialogs.Configuration.DialogConfiguration(),
                new EconomicAPIClientConfiguration(),
                new EconomicWPF.Configuration.EconomicConfiguration(),
                new EmployeeCompanyAccess.Configurations.EmployeeCompanyAccessConfiguration(),
                new Employees.Configurations.EmployeeConfiguration(),
                new EmployeeAPIClientConfiguration(),
                new EmployeeClientConfiguration(),
                new EmployeeStateAPIClientConfiguration(),
                new EmployeeStateWPF.Configurations.EmployeeStateConfiguration(),
                new ErpAPIClientConfiguration(),
                new ErpServiceConfiguration(),
                new ExtensionStatus.Configurations.ExtensionStatusConfiguration(),
                new HubSpot.Configurations.HubSpotConfiguration(),
                new IdentityEventClientConfiguration(),
                new IdentityWPF.Configurations.IdentityWPFConfiguration(),
                new IpnLoggerConfiguration(configuration),
                new LeadAPIClientConfiguration(),
                new LeadsClientConfiguration(),
                new Leads.Configurations.LeadConfiguration(),
                new MessageTemplates.Configuration.MessagesConfiguration(),
                new MobileAPIClientConfiguration(),
                new MobileCIDConfiguration(),
                new MobilesConfiguration(),
                new NumberCentral.Configuration.NumberCentralConfiguration(),
                new SelnoNexAPIClientConfiguration(),
                new SelnoNex.Configurations.SelnoNexConfiguration(),
                new OrderAPIClientsConfiguration(),
                new PersonalAccessTokens.Configuration.PersonalAccessTokenConfiguration(),
                new PhoneAutomationAPIClientConfiguration(),
                new PhoneActionAutomations.Configurations.PhoneActionConfiguration(),
                new QueueAPIConfiguration(),
                new EventManagement.Configurations.EventManagementConfiguration(),
                new Translations.Configurations.TranslationConfiguration(),
                new MobileNumberOthersWPF.Configurations.MobileNumberOtherConfiguration(),
                new SIPExtensionSystem.Configurations.SIPExtensionSystemConfiguration(),
                new SIPExtensionStates.Configurations.SIPExtensionStatesConfiguration(),
                new SIPExtensionSystemAPIClientConfiguration(),
                new Statistics.Configurations.StatisticConfiguration(),
                new ReleaseNotesWPF.Configurations.ReleaseNoteConfiguration(),
                new RecordingConfiguration(),
                new Reseller.Configurations.ResellerConfiguration(),
                new RibbonClassConfiguration(),
                new RoleSystem.Configuration.RolesConfiguration(),
                new RoleNodesConfiguration(),
                new RunPrograms.Configuration.RunProgramsConfiguration(),
                new SetVariableAPIClientConfiguration(),
                new SetVariables.Configurations.SetVariableConfiguration(),
                new SpeedDialsWPF.Configurations.SpeedDialConfiguration(),
                new StatisticsConfiguration(),
                new SwitchBox.Configurations.SwitchBoxConfiguration(),
                new TaskSystem.Configurations.TaskConfiguration(),
                new TFSSyncConfiguration(),
                new TeamsPresence.Configurations.TeamsConfiguration(),
                new TeamsPresenceConfiguration(),
                new TokenHandlingHttpClientConfiguration(configuration, services),
                new UserSettingsWPF.Configurations.UserSettingConfiguration(),
                new WhitelabelsWPF.Configurations.WhitelabelConfiguration(),
                new OfferAPIClientConfiguration(),
                new OfferSystem.Configurations.OfferConfiguration(),
                new ResellerStatusAPIClientConfiguration(),
                new ResellerPBXStatus.Configurations.ResellerStatusConfiguration(),
                new NumberCentralClientConfiguration(),
                new VelroRaAPIClientConfiguration(),
                new VelroRa.Configurations.VelroRaConfiguration(),
                new Warehouse.Configurations.WarehouseConfiguration(),
                new CloudFactoryAPIClientConfiguration(),
                new GarbeVia.Configurations.CloudFactoryConfiguration(),
                new IdentityWPF.Configurations.AjourReportConfiguration(),
                new GarvoMex.Configurations.TaldeFenConfiguration(),
                new SMSGatewayClientConfiguration(),
                new SalePriceAPIClientConfiguration(),
                new SalePricesWPF.Configurations.SalePriceConfiguration()
            };
        }

        /// <summary>The AutoMapper profiles (with a parameterless constructor) of the assemblies of the given types, in their order.</summary>
        private static IEnumerable<Type> LoadableProfiles(IEnumerable<Type> assemblyMarkers)
        {
            // Distinct scans an assembly that holds several marker types only once, at the
            // position of its first marker, so its profiles are added once; e.g. markers A1, B1,
            // A2 with A1 and A2 in assembly A scan A and then B.
            foreach (var assembly in assemblyMarkers.Select(t => t.Assembly).Distinct())
            {
                Type[] types;
                // GetTypes throws ReflectionTypeLoadException when any type in the assembly cannot
                // load; the exception's Types array then holds the loaded types and null for each
                // failed one, so the nulls are dropped and the rest are still searched.
                try { types = assembly.GetTypes(); }
                catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var type in types)
                {
                    bool isProfile;
                    // A type qualifies only if it derives from Profile, is concrete and has a
                    // public parameterless constructor, because AddProfile(Type) creates the
                    // profile through that constructor. Inspecting a type whose base or
                    // constructor refers to a type that cannot load can itself throw
                    // TypeLoadException, which just leaves that type out.
                    try { isProfile = typeof(Profile).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null; }
                    catch (TypeLoadException) { isProfile = false; }
                    // Because of yield the scan is lazy: it runs only when the caller enumerates,
                    // here inside the AutoMapper configuration action, and not when
                    // LoadableProfiles is called.
                    if (isProfile)
                        yield return type;
                }
            }
        }

        /// <summary>
        /// Must run exactly once, before anything resolves from diContainer; every registration the
        /// application relies on is made inside this call.
        /// </summary>
        public static void ConfigureContainer(IConfiguration configuration)
        {
            // The guard makes the container write-once: once it is built, running this again
            // cannot replace any of its registrations.
            if (diContainer != null)
            {
                throw new InvalidOperationException("Container cannot be set after it has been resolved!");
            }

            // Registrations made directly on the builder come first, so a later Populate or module
            // registration for the same service replaces them as the default.
            var builder = new ContainerBuilder();
            // The lambda returns the same IConfiguration object on every resolve, so although it
            // is not marked SingleInstance, all consumers share one instance.
            builder.Register(c => configuration).As<IConfiguration>();
            // RadMain is one shared instance for the whole container, while each resolve of
            // mdiChild creates a new child window.
            builder.RegisterType<RadMain>().AsSelf().SingleInstance();
            builder.RegisterType<mdiChild>().AsSelf().InstancePerDependency();
            builder.RegisterType<LoginHandler>().AsSelf().SingleInstance();
            builder.RegisterType<LoginValidator>().AsSelf().SingleInstance();
            // The scoped IRegistryHandler added to the service collection further down is copied
            // into the builder later by Populate, so it, not this per-dependency registration,
            // becomes the default for IRegistryHandler.
            builder.RegisterType<RegistryHandler>().As<IRegistryHandler>().InstancePerDependency();
            builder.RegisterType<TokenRegistryStore>().As<ICredentialStore>().InstancePerDependency();
            builder.RegisterType<global::ApiClients.GoogleAPI.GoogleClient>().As<global::ApiClients.GoogleAPI.IGoogleClient>().InstancePerDependency();
            builder.RegisterType<PersonalManagerService>().AsSelf().InstancePerDependency();
            builder.RegisterType<global::ApiClients.IdentityAPI.EmployeeClient>().As<global::ApiClients.IdentityAPI.IEmployeeClient>().InstancePerDependency();
            builder.RegisterType<global::ApiClients.IdentityAPI.RoleClient>().As<global::ApiClients.IdentityAPI.IRoleClient>().InstancePerDependency();
            builder.RegisterType<ApiClients.ErpServiceApiClient>().As<ApiClients.IErpServiceApiClient>().InstancePerDependency();
            builder.RegisterType<global::ApiClients.CountryAddressAPI.CountryAddressClient>().As<global::ApiClients.CountryAddressAPI.ICountryAddressClient>().InstancePerDependency();
            builder.RegisterType<global::ApiClients.TaskAPI.TaskClient>().As<global::ApiClients.TaskAPI.ITaskClient>().InstancePerDependency();
            // Registered through a lambda and without As, so it is available only as
            // TranslateStringConverter itself, with one instance for the container.
            builder.Register(c => new RunPrograms.Converters.TranslateStringConverter()).SingleInstance();
            builder.RegisterType<global::ApiClients.CustomerServiceAPI.CustomerServiceClient>().As<global::ApiClients.CustomerServiceAPI.ICustomerServiceClient>().InstancePerDependency();
            // SingleInstance clients are shared by every consumer, so any state they hold is
            // shared too; InstancePerDependency clients are created fresh for each consumer.
            builder.RegisterType<global::ApiClients.WhitelabelAPI.WLClient>().As<global::ApiClients.WhitelabelAPI.IWLClient>().SingleInstance();
            builder.RegisterType<global::ApiClients.WhitelabelAPI.WLOperatorClient>().As<global::ApiClients.WhitelabelAPI.IWLOperatorClient>().SingleInstance();
            builder.RegisterType<WPFDialogs.DialogHandler>().As<WPFDialogs.Interfaces.IDialogHandler>().SingleInstance();
            builder.RegisterType<global::ApiClients.DDIAPI.DDIClient>().As<global::ApiClients.DDIAPI.IDDIClient>().SingleInstance();
            builder.RegisterType<global::ApiClients.CalendarAPI.CalendarClient>().As<global::ApiClients.CalendarAPI.ICalendarClient>().SingleInstance();
            builder.RegisterType<SoundFileApiClient>().As<ISoundFileApiClient>().InstancePerDependency();
            // Without As, ApiRadFilterViewItem resolves only as its own concrete type, new for
            // each request.
            builder.RegisterType<RadFilter.ApiRadFilterViewItem>().InstancePerDependency();
            builder.RegisterType<OpenProgramHandler>().As<Interfaces.IOpenProgramHandler>().InstancePerDependency();
            builder.RegisterType<Tasks.TaskDetailDialogHandler>().As<TaskSystem.Interfaces.ITaskDetailDialogHandler>().InstancePerDependency();
            builder.RegisterType<SettingsHelper>().As<ISettingsHelper>().InstancePerDependency();
            builder.RegisterType<User>().As<Architecture.Contracts.IUser>().InstancePerDependency();
            builder.RegisterType<WPFDialogs.Repositories.ErpRepository>().As<WPFDialogs.Interfaces.IErpRepository>().InstancePerDependency();
            builder.RegisterType<frmCreateContractInvoices>().AsSelf().InstancePerDependency();
            builder.RegisterType<global::ApiClients.PrefixesAPI.PrefixesClient>().As<global::ApiClients.PrefixesAPI.IPrefixesClient>().InstancePerDependency();
            builder.RegisterType<global::ApiClients.InvoiceFileAPI.InvoicefileGeneratorClient>().As<global::ApiClients.InvoiceFileAPI.IInvoicefileGeneratorClient>().InstancePerDependency();
            builder.RegisterType<global::ApiClients.BlockedIpAddressesAPI.BlockedIpAddressesClient>().As<global::ApiClients.BlockedIpAddressesAPI.IBlockedIpAddressesClient>().InstancePerDependency();
            builder.RegisterType<global::ApiClients.IdentityAPI.PATClient>().As<global::ApiClients.IdentityAPI.IPATClient>().InstancePerDependency();
            builder.RegisterType<global::ApiClients.LDAPSyncAPI.LdapAPIClient>().As<global::ApiClients.LDAPSyncAPI.ILdapAPIClient>().InstancePerDependency();
            builder.RegisterType<global::ApiClients.StatisticsAPI.CallHistoryClient>().As<global::ApiClients.StatisticsAPI.ICallHistoryClient>().InstancePerDependency();
            builder.RegisterType<global::ApiClients.EconomicAPI.EconomicOrderClient>().As<global::ApiClients.EconomicAPI.IEconomicOrderClient>().SingleInstance();
            builder.RegisterType<global::ApiClients.EconomicAPI.EconomicProductClient>().As<global::ApiClients.EconomicAPI.IEconomicProductClient>().SingleInstance();
            builder.RegisterType<global::ApiClients.MobileScheduleServiceAPI.MobileScheduleClient>().As<global::ApiClients.MobileScheduleServiceAPI.Interfaces.IMobileScheduleClient>().InstancePerDependency();
            builder.RegisterType<global::ApiClients.WarehouseAPI.WarehouseClient>().As<global::ApiClients.WarehouseAPI.IWarehouseClient>().SingleInstance();
            builder.RegisterType<global::ApiClients.WarehouseAPI.WarehouseStatisticsClient>().As<global::ApiClients.WarehouseAPI.IWarehouseStatisticsClient>().SingleInstance();
            builder.RegisterType<global::ApiClients.WarehouseAPI.WarehousePurchaseOrderClient>().As<global::ApiClients.WarehouseAPI.IWarehousePurchaseOrderClient>().SingleInstance();
            builder.RegisterType<global::ApiClients.TaldeFenAPI.TaldeFenClient>().As<global::ApiClients.TaldeFenAPI.ITaldeFenClient>().SingleInstance();
            // InstancePerLifetimeScope gives one window manager and one event aggregator per
            // lifetime scope; resolved from the root container that is one shared instance, so
            // publishers and subscribers resolved there use the same aggregator.
            builder.RegisterType<WindowManager>().As<IWindowManager>().InstancePerLifetimeScope();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().InstancePerLifetimeScope();
            builder.RegisterType<ManageCredentials>().As<IManageCredentials>().SingleInstance();

            // Marker types whose assemblies are scanned for AutoMapper profiles. A marker does not
            // have to be a profile itself, and the order of the markers sets the order in which
            // assemblies, and so their profiles, are added.
            Type[] configurationOrder = new Type[]
            {
                typeof(CustomerContracts.Configuration.CustomerContractMappingConfiguration),
                typeof(EconomicWPF.Configuration.EconomicMapperConfiguration),
                typeof(Mobiles.Configuration.MobileMappingsConfiguration),
                typeof(Reseller.Configurations.ResellerMappingConfiguration),
                typeof(Employees.Configurations.EmployeeMappingConfiguration),
                typeof(TeamsPresence.Configurations.TeamsMappingConfiguration),
                typeof(EconomicWPF.Configuration.CompanyMapperConfiguration),
                typeof(IdentityWPF.Configurations.IdentityMapperConfiguration),
                typeof(WhitelabelsWPF.Configurations.WhitelabelMapperConfiguration),
                typeof(SpeedDialsWPF.Configurations.SpeedDialMapping),
                typeof(UserSettingsWPF.Configurations.UserSettingMapping),
                typeof(MobileNumberOthersWPF.Configurations.MobileNumberOtherMapping),
                typeof(TaskSystem.Configurations.TaskMappingConfiguration),
                typeof(SIPExtensionSystem.Configurations.SIPExtensionSystemMappingConfiguration),
                typeof(DDI.Configuration.DDIMappingConfiguration),
                typeof(SelnoNex.Configurations.SelnoNexMappingConfiguration),
                typeof(EmployeeCompanyAccess.Configurations.EmployeeCompanyAccessMappingConfiguration),
                typeof(SIPExtensionStates.Configurations.SIPExtensionStatesMappingConfiguration),
                typeof(EventManagement.Configurations.EventManagementMappingConfiguration),
                typeof(Statistics.Configurations.StatisticMapping),
                typeof(CustomerContracts.Configuration.ProductMappingConfiguration),
                typeof(ReleaseNotesWPF.Configurations.ReleaseNoteMappingConfiguration),
                typeof(EmployeeStateWPF.Configurations.EmployeeStateMapperConfiguration),
                typeof(SwitchBox.Configurations.SwitchBoxMappingConfiguration),
                typeof(HubSpot.Configurations.HubSpotMappingConfiguration),
                typeof(MobileCIDPlanner.Configurations.MobileCIDMapper),
                typeof(PhoneActionAutomations.Configurations.PhoneActionMapperConfiguration),
                typeof(Leads.Configurations.LeadMappingConfiguration),
                typeof(SetVariables.Configurations.SetvariableMappingConfiguration),
                typeof(OfferSystem.Configurations.OfferMappingConfiguration),
                typeof(ResellerPBXStatus.Configurations.ResellerStatusMappingConfiguration),
                typeof(NumberCentral.Configuration.NumberCentralMapperConfiguration),
                typeof(VelroRa.Configurations.VelroRaMappingConfiguration),
                typeof(GarbeVia.Configurations.CloudFactoryMappingConfiguration),
                typeof(IdentityWPF.Configurations.AjourReportConfiguration),
                typeof(GarvoMex.Configurations.TaldeFenMappingConfiguration),
                typeof(ExtensionStatus.Configurations.ExtensionStatusMappingConfiguration)
            };

            // Collects registrations made through Microsoft's dependency injection extensions,
            // such as AddAutoMapper, so that Populate can copy them into the Autofac builder.
            var services = new ServiceCollection();
            
            // Copied into the builder after the direct IConfiguration registration above, this
            // singleton becomes the default IConfiguration.
            services.AddSingleton(configuration);
            // Scoped maps to one instance per Autofac lifetime scope once the collection is
            // populated.
            services.AddScoped<IRegistryHandler, RegistryHandler>();

            // Destination collections are recreated by the mapping (AutoMapper.Collection's
            // AddCollectionMappers, which updated matching items in place, has no release for
            // AutoMapper 10 here; no profile declares an equality comparison).
            // The profiles are taken from the types of those assemblies that load: a WPF part's
            // views do not load where WPF is absent (Mono), and the assembly scan would fail on them.
            services.AddAutoMapper(
                (cfg) => { foreach (Type profile in LoadableProfiles(configurationOrder)) cfg.AddProfile(profile); },
                new Type[0]);

            // Populate copies the collection's registrations as they stand at this point, so
            // anything added to services later reaches the container only if it is also registered
            // on the builder.
            builder.Populate(services);

            // The modules are created only now, after the service collection has been copied into
            // the builder.
            var modules = GetModules(configuration, services);

            foreach (var module in modules)
            {
                // Each module registers into the same builder in list order; coming last, module
                // registrations override both the direct and the populated ones for the same
                // service.
                module.RegisterIoC(builder);
            }     

            // Build fixes all registrations; from here on diContainer is non-null, and a repeat
            // call to ConfigureContainer throws at the guard above.
            diContainer = builder.Build();
        }
    }
}
