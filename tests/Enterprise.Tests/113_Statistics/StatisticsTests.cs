/*
 * Tests the Statistics module's view models (CDR report, queue callbacks, queue reports and tele
 * statistics) against a StandIn HTTP service that each test seeds with rows. Every screen gets
 * company 7, the StandIn's configuration and a fresh EventAggregator, and any errors it shows are
 * collected in errors. The recorded request lines show which calls a screen made and with which
 * query. Some loads run in the background, so the tests poll for results. The last test builds the
 * Autofac container from StatisticConfiguration and checks the AutoMapper maps that the services
 * use.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients.QueueAPI;
using ApiClients.QueueAPI.Interfaces;
using ApiClients.StatisticsAPI;
using ApiClients.StatisticsAPI.Interfaces;
using Autofac;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using Events;
using Events.Enums;
using Microsoft.Extensions.Configuration;
using Statistics.Configurations;
using Statistics.Enums;
using Statistics.Presentations;
using Statistics.Repositories;
using Statistics.Services;
using Statistics.ViewModels;
using Telerik.WinControls.UI.Data;
using Telerik.Windows.Controls;
using WPFDialogs.Interfaces;
using Xunit;

namespace Enterprise.Tests.Statistics
{
    /// <summary>
    /// xUnit makes a new instance per test, so each test has its own StandIn, which Dispose
    /// releases.
    /// </summary>
    public class StatisticsTests : IDisposable
    {
        private readonly StandIn standIn = new StandIn();
        /// <summary>
        /// Passed to the screens as their dialog handler and registered as IDialogHandler in the
        /// container test. The tests check that its Shown list stays empty.
        /// </summary>
        private readonly ShownStatisticErrors errors = new ShownStatisticErrors();
        /// <summary>
        /// These fixed dates show up in query strings as 2024-01-02 and 2024-01-31.
        /// </summary>
        private static readonly DateTime From = new DateTime(2024, 1, 2), To = new DateTime(2024, 1, 31);

        public void Dispose() => standIn.Dispose();

        /// <summary>
        /// Clients built with these settings reach the StandIn, as the recorded request lines show.
        /// </summary>
        private IConfiguration Settings => standIn.Configuration;

        private CDRReportViewModel Cdr() =>
            new CDRReportViewModel(Settings, new EventAggregator(), errors, new CDRReportService(new CDRClient(new HttpClient(), Settings), StatisticsSetup.Mapper()))
            { CompanyId = 7, FromDate = From, ToDate = To };

        /// <remarks>A refused report (errors shown, rows kept) needs a failed status on a report
        /// list, which the stand-in never gives.</remarks>
        [Fact]
        public async Task The_cdr_screen_starts_on_call_duration_and_the_dropdown_switches_report_once()
        {
            standIn.Seed(StatisticsSetup.Statistics + "/CDR/7/CallDurations", new { number = "4000", name = "Anna", calls = 3 });
            standIn.Seed(StatisticsSetup.Statistics + "/CDR/7/ConcurrentCalls", new { date = "2024-01-02", calls = 7 });
            // Lines() returns each request as "METHOD path?query". For example, "GET
            // /statistics/api/CDR/7/CallDurations/?..." split on ' ' and '?' gives the path at
            // index 1.
            var requests = standIn.Requests();
            var screen = Cdr();
            await screen.LoadData();
            var duration = Assert.IsType<ObservableCollection<CDRCallDurationReport>>(screen.CDRSource);
            Assert.Equal(("4000", "Anna", 3), (duration[0].Number, duration[0].Name, duration[0].Calls));

            // The same position is fired twice. The request check below allows only one
            // ConcurrentCalls request, so a repeated selection must not reload.
            screen.rDrpCDRReports_SelectedIndexChanged(null, new PositionChangedEventArgs(0));
            screen.rDrpCDRReports_SelectedIndexChanged(null, new PositionChangedEventArgs(0));
            // The switch finishes asynchronously, so this polls every 50 ms, up to 5 s, while the
            // source is still the call duration list.
            for (int i = 0; i < 100 && screen.CDRSource is ObservableCollection<CDRCallDurationReport>; i++) await Task.Delay(50);

            Assert.Equal(7, Assert.Single(Assert.IsType<ObservableCollection<CDRConcurrentCallReport>>(screen.CDRSource)).Calls);
            Assert.Equal(new[] { "/statistics/api/CDR/7/CallDurations/", "/statistics/api/CDR/7/ConcurrentCalls/" },
                requests.Lines().Select(x => x.Split(' ', '?')[1]));
            Assert.False(screen.ShowBusyIndicator);
            Assert.Empty(errors.Shown);
        }

        [Fact]
        public async Task Callbacks_are_listed_newest_first_and_named_after_their_queue()
        {
            // Callback "none" has no queueExtension, and queue 601 is missing from the seeded
            // queues, so both must get a null QueueName.
            standIn.Seed(StatisticsSetup.Statistics + "/v1/QueueCallbacks/7",
                new { numberCalled = "old", startTime = From, queueExtension = 600 },
                new { numberCalled = "new", startTime = To, queueExtension = 601 },
                new { numberCalled = "none", startTime = From.AddDays(1) });
            standIn.Seed("/office/queues/v1/queues/7", new { extension = 600, name = "Support" });
            var http = new HttpClient();
            var screen = new QueueCallbackListViewModel(Settings, new EventAggregator(),
                new QueueCallbackService(new QueueCallbackClient(http, Settings), StatisticsSetup.Mapper()), errors, new QueueClient(http, Settings)) { CompanyId = 7 };

            await screen.LoadData();

            // Sorted by startTime, newest first: "new" (Jan 31), then "none" (Jan 3), then "old"
            // (Jan 2), and only 600 maps to "Support".
            Assert.Equal(new[] { ("new", (string)null), ("none", null), ("old", "Support") }, screen.Callbacks.Select(x => (x.NumberCalled, x.QueueName)));
            Assert.Empty(errors.Shown);
        }

        [Fact]
        public async Task The_queue_report_needs_a_queue_and_loads_the_chosen_report_for_it()
        {
            standIn.Seed(StatisticsSetup.Statistics + "/v1/QueueReports/7/Agent", new { name = "Bo", agent = "SIP/12", calls = 4, date = "2024-01-02" });
            standIn.Seed(StatisticsSetup.Statistics + "/v1/QueueReports/7/IncomingCalls", new { number = "555", answered = 1 });
            var requests = standIn.Requests();
            var screen = new QueueReportViewModel(Settings, new EventAggregator(), errors,
                new QueueReportService(new QueueReportClient(new HttpClient(), Settings), StatisticsSetup.Mapper()))
            { CompanyId = 7, ReportType = QueueReportType.Agent, CustomServiceLevel = 20 };

            await screen.LoadData();
            // With no queue selected, LoadData sends no request at all.
            Assert.Empty(requests.Lines());

            screen.SelectedQueue = "600";
            await screen.LoadData();
            var agent = Assert.Single(Assert.IsType<ObservableCollection<QueueAgentReport>>(screen.QueueReports));
            // The d suffix makes the expected Calls a double, matching the row's type.
            Assert.Equal(("Bo", "SIP/12", 4d), (agent.AgentName, agent.Agent, agent.Calls));

            screen.ReportType = QueueReportType.Incoming_Numbers_without_grouping;
            screen.FromDate = From;
            screen.ToDate = To;
            await screen.LoadData();
            Assert.Equal("555", Assert.Single(Assert.IsType<ObservableCollection<QueueIncomingCallsReport>>(screen.QueueReports)).Number);
            // The last request must carry the chosen queue, the service level of 20 and the start
            // date in yyyy-MM-dd form.
            Assert.Contains("queue=600&customServiceLevel=20&dateFrom=2024-01-02", requests.Lines().Last());
        }

        [Fact]
        public async Task Tele_statistics_load_only_after_the_refresh_button_and_operator_1_also_asks_for_6()
        {
            standIn.Seed(StatisticsSetup.Statistics + "/v1/TeleStatistics", new { category = 1, name = "Calls", productName = "Fixnet", amount = 12.5 });
            var requests = standIn.Requests();
            var service = new TeleStatisticService(new TeleStatisticRepository(new HttpClient(), Settings), StatisticsSetup.Mapper());
            var screen = new TeleStatisticViewModel(Settings, new EventAggregator(), service, StatisticsSetup.Mapper());

            // A refresh for the Ribbon reason loads nothing, and a plain LoadData afterwards sends
            // no request either.
            screen.Handle(new RefreshEvent(false, 7, RefreshReason.Ribbon, From.AddHours(15), To));
            await screen.LoadData();
            Assert.Empty(requests.Lines());

            screen.Handle(new RefreshEvent(false, 7, RefreshReason.ButtonClicked, From.AddHours(15), To));
            // ButtonClicked starts the fetch in the background, so this polls until the Fixnet
            // rows arrive.
            for (int i = 0; i < 100 && !screen.FixnetStatistics.Any(); i++) await Task.Delay(50);
            await screen.LoadData();

            var row = Assert.Single(screen.FixnetStatistics);
            Assert.Equal(("Calls", "Fixnet", 12.5m), (row.Name, row.ProductName, row.Amount));
            // Exactly one request went out. The 15:00 start time is sent as the date alone, and
            // wlOperators lists both 1 and 6.
            Assert.StartsWith("GET /statistics/api/v1/TeleStatistics?teleType=0&wlOperators=1&wlOperators=6&startTime=2024-01-02&endTime=2024-01-31", Assert.Single(requests.Lines()));
        }

        [Fact]
        public async Task Tele_statistics_fetched_for_a_tab_go_into_that_tab_when_the_user_has_moved_on()
        {
            standIn.Seed(StatisticsSetup.Statistics + "/v1/TeleStatistics",
                new { teleType = 0, name = "Calls", productName = "Fixnet", amount = 1m }, new { teleType = 1, name = "Calls", productName = "Mobile", amount = 2m });
            var service = new TeleStatisticService(new TeleStatisticRepository(new HttpClient(), Settings), StatisticsSetup.Mapper());
            var screen = new TeleStatisticViewModel(Settings, new EventAggregator(), service, StatisticsSetup.Mapper());

            screen.Handle(new RefreshEvent(false, 7, RefreshReason.ButtonClicked, From, To));
            // Switches to tab 1 (Mobile) while the fetch started for Fixnet may still be running.
            screen.ChangedTab(new RadTabControl { ItemsSource = new[] { "Fixnet", "Mobile", "Broadband" }, SelectedIndex = 1 }, EventArgs.Empty);
            // Polls for up to 5 s until both tabs have rows. The rows fetched for Fixnet must land
            // in FixnetStatistics even though Mobile is now selected.
            for (int i = 0; i < 100 && !(screen.FixnetStatistics.Any() && screen.MobileStatistics.Any()); i++) await Task.Delay(50);

            Assert.Equal("Fixnet", Assert.Single(screen.FixnetStatistics).ProductName);
            Assert.Equal("Mobile", Assert.Single(screen.MobileStatistics).ProductName);
        }

        [Fact]
        public void The_module_gives_the_screens_what_they_need_and_the_mappings_the_services_use_are_complete()
        {
            var builder = new ContainerBuilder();
            // The module registers its own types, and the lines below add what the module expects
            // from outside.
            new StatisticConfiguration().RegisterIoC(builder);
            // What the shell and the other modules register.
            builder.RegisterType<CDRClient>().As<ICDRClient>();
            builder.RegisterType<QueueCallbackClient>().As<IQueueCallbackClient>();
            builder.RegisterType<QueueReportClient>().As<IQueueReportClient>();
            builder.RegisterType<QueueClient>().As<IQueueClient>();
            builder.RegisterInstance(errors).As<IDialogHandler>();
            // SingleInstance gives every screen the same event aggregator.
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
            builder.RegisterInstance(Settings);
            builder.RegisterInstance(new HttpClient());
            builder.RegisterInstance(StatisticsSetup.Mapper());

            // The using declaration disposes the container when the test ends.
            using var container = builder.Build();

            // Resolve throws if any constructor dependency of the screen is missing, so these
            // lines check the registrations.
            Assert.NotNull(container.Resolve<CDRReportViewModel>());
            Assert.NotNull(container.Resolve<QueueCallbackListViewModel>());
            Assert.NotNull(container.Resolve<QueueReportViewModel>());
            Assert.NotNull(container.Resolve<TeleStatisticViewModel>());
            // The services map only from the transfer objects to the rows (and TeleStatistic to the
            // broadband row); every member of those rows must be filled.
            var provider = StatisticsSetup.Mapper().ConfigurationProvider;
            // Keeps the maps whose source type is in Statistics.Contracts, plus the map into
            // DravilorTeleStatistic.
            var used = provider.GetAllTypeMaps().Where(x => x.SourceType.Namespace.StartsWith("Statistics.Contracts") || x.DestinationType == typeof(DravilorTeleStatistic)).ToList();
            // Pinning the count at 21 makes an added or removed map fail this test.
            Assert.Equal(21, used.Count);
            // AssertConfigurationIsValid throws for a map that leaves a destination member
            // unfilled.
            used.ForEach(provider.AssertConfigurationIsValid);
        }
    }
}
