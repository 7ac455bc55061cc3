using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using HubSpot.Configurations;
using HubSpot.Presentations;
using HubSpot.Repositories;
using HubSpot.Services;
using HubSpot.ViewModels;
using Microsoft.Extensions.Configuration;
using WpfControls.Layout;
using WPFDialogs.Interfaces;
using Xunit;

namespace Enterprise.Tests.HubSpotTests
{
    public class HubSpotSynchronizationLogViewModelTests
    {
        [Fact]
        public async Task The_companys_sync_runs_load_unchanged_and_the_old_selection_is_dropped()
        {
            using var standIn = new StandIn();
            standIn.Seed("/office/HubSpot/v1/SynchronizationLogs/7",
                new { id = 1, companyId = 7, createdAmount = 3, updatedAmount = 2, deletedAmount = 1, created = "2024-05-01T10:00:00" });
            standIn.Seed("/office/HubSpot/v1/SynchronizationLogs/8", new { id = 2, companyId = 8, createdAmount = 9 });
            var configuration = standIn.Configuration;
            // Uses a plain HttpClient because the sync log calls need none of ServiceShim's canned
            // replies or reshaping.
            var screen = new HubSpotSynchronizationLogViewModel(configuration, new EventAggregator(),
                new SynchronizationLogService(new SynchronizationLogRepository(new HttpClient(), configuration), HubSpotSetup.Mapper()),
                new RecordingDialogHandler()) { CompanyId = 7 };
            // A modified leftover selection, which a load must clear.
            screen.SelectedSynchronizationLog = new SynchronizationLog { ObjectState = ObjectState.Modified };

            await screen.LoadData();

            // Company 8's log is not loaded. Company 7's amounts arrive as seeded, and the log is
            // marked Unchanged rather than keeping any edit state.
            var log = screen.SynchronizationLogs.Single();
            Assert.Equal((3, 2, 1, ObjectState.Unchanged), (log.CreatedAmount, log.UpdatedAmount, log.DeletedAmount, log.ObjectState));
            Assert.Null(screen.SelectedSynchronizationLog);
        }

        [Fact]
        public void The_module_registers_what_the_three_screens_resolve()
        {
            var builder = new ContainerBuilder();
            // Registers the module's own types first; the lines below add what it expects the
            // shell and other modules to provide.
            new HubSpotConfiguration().RegisterIoC(builder);
            // What the shell and the other modules register.
            builder.RegisterInstance(new ConfigurationBuilder().Build()).As<IConfiguration>();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
            builder.RegisterType<RecordingDialogHandler>().As<IDialogHandler>();
            builder.RegisterInstance(new HttpClient());
            builder.RegisterInstance(HubSpotSetup.Mapper());

            using var container = builder.Build();

            // Resolving throws if any constructor dependency is unregistered, so a non-null result
            // proves the graph is complete.
            Assert.NotNull(container.Resolve<HubSpotCompanyViewModel>());
            Assert.NotNull(container.Resolve<HubSpotSynchronizationLogViewModel>());
            Assert.NotNull(container.Resolve<WhitelabelAppViewModel>());
        }
    }
}
