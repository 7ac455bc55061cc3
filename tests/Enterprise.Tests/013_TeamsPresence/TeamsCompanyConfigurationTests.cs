/*
 * Covers the Teams company configuration. It creates and then updates a company's synchronisation
 * setting through TeamsCompanyConfigurationService and its repository, reads a setting by company,
 * and resolves the screens and services from an Autofac container filled by
 * TeamsConfiguration.RegisterIoC. Each test gets a fresh StandIn. Its Configuration points the
 * repository's HttpClient at it, its Seed and Stored methods preset and inspect the items kept
 * under a path, and Dispose releases it.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using Microsoft.Extensions.Configuration;
using TeamsPresence.Configurations;
using TeamsPresence.Contracts.DTOs;
using TeamsPresence.Contracts.Enums;
using TeamsPresence.Interfaces.Services;
using TeamsPresence.Repositories;
using TeamsPresence.Services;
using TeamsPresence.ViewModels;
using WPFDialogs.Interfaces;
using Xunit;

namespace Enterprise.Tests.Teams
{
    public class TeamsCompanyConfigurationTests : IDisposable
    {
        private readonly StandIn standIn = new StandIn();

        public void Dispose() => standIn.Dispose();

        /// <summary>
        /// A new repository and HttpClient are made on every call, both taking their address from
        /// the StandIn configuration.
        /// </summary>
        private TeamsCompanyConfigurationService Service() =>
            new TeamsCompanyConfigurationService(new TeamsCompanyConfigurationRepository(new HttpClient(), standIn.Configuration));

        [Fact]
        public async Task A_new_setting_is_created_and_then_updated_with_its_sync_type()
        {
            var service = Service();

            // The create response's Data carries the id assigned on creation. That same object is
            // changed and sent back, so the update targets the created item.
            var created = await service.CreateTeamsCompanyConfiguration(new TeamsCompanyConfigurationDTO { CompanyId = 7, SynchronizationType = SynchronizationType.TEAMS_TO_PBX });
            created.Data.SynchronizationType = SynchronizationType.BOTH;
            var updated = await service.UpdateTeamsCompanyConfiguration(created.Data);

            Assert.True(updated.Success);
            // Exactly one item is expected under the path, so the update must replace the created
            // item and not add a second one. Fields are read back under camel-case names.
            var stored = Assert.Single(standIn.Stored("/office/Teams/v1/CompanyConfigurations"));
            Assert.Equal(created.Data.Id, (int)stored["id"]);
            Assert.Equal(7, (int)stored["companyId"]);
            Assert.Equal((int)SynchronizationType.BOTH, (int)stored["synchronizationType"]);
        }

        [Fact]
        public async Task The_company_setting_is_read_by_company()
        {
            // Kept without an id: the stand-in answers a read by company with the one item only for id-less items.
            standIn.Seed("/office/Teams/v1/CompanyConfigurations", new { companyId = 8, synchronizationType = 1 }, new { companyId = 7, synchronizationType = 2 });

            var response = await Service().GetTeamsCompanyConfiguration(7);

            // Company 7's item was seeded with synchronizationType 2, which must come back as
            // BOTH, the same value the create test stores for BOTH. The company 8 item must be
            // passed over.
            Assert.Equal(7, response.Data.CompanyId);
            Assert.Equal(SynchronizationType.BOTH, response.Data.SynchronizationType);
        }

        [Fact]
        public void The_module_registers_what_the_screens_and_the_company_setup_resolve()
        {
            var builder = new ContainerBuilder();
            // The registrations below supply the configuration, event aggregator, dialog handler,
            // HttpClient and mapper. A constructor dependency supplied neither by the module nor
            // here makes Resolve throw DependencyResolutionException.
            new TeamsConfiguration().RegisterIoC(builder);
            // What the shell registers.
            builder.RegisterInstance(standIn.Configuration).As<IConfiguration>();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
            builder.RegisterType<RecordingDialogHandler>().As<IDialogHandler>();
            builder.RegisterInstance(new HttpClient());
            builder.RegisterInstance(TeamsSetup.Mapper());

            using var container = builder.Build();

            Assert.NotNull(container.Resolve<TeamsEmployeeListViewModel>());
            Assert.NotNull(container.Resolve<TeamsPresenceLogListViewModel>());
            Assert.NotNull(container.Resolve<ITeamsCompanyConfigurationService>());
        }
    }
}
