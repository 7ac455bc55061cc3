using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients.QueueAPI.Interfaces;
using ApiClients.StatisticsAPI.Interfaces;
using Autofac;
using Caliburn.Micro;
using Events;
using Events.Enums;
using Microsoft.Extensions.Configuration;
using QueueService.Contracts.DTOs;
using Statistics.Configurations;
using Statistics.Contracts.DTOs;
using Statistics.Enums;
using Statistics.Presentations;
using Statistics.Repositories;
using Statistics.Services;
using Statistics.ViewModels;
using Telerik.WinControls.UI.Data;
using WPFDialogs.Interfaces;
using Xunit;
using QueueDTO = QueueService.Contracts.DTOs.QueueDTO;

namespace Enterprise.Tests.Statistics
{
    public class StatisticsTests
    {
        private readonly StatisticsServer server = new StatisticsServer();
        private readonly ShownStatisticErrors errors = new ShownStatisticErrors();
        private static readonly DateTime From = new DateTime(2024, 1, 2), To = new DateTime(2024, 1, 31);

        private static IConfiguration Settings(int wlOperator = 3) => new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string> { ["WLoperatorID"] = wlOperator.ToString(), ["StatisticsURL"] = "http://127.0.0.1:5000" }).Build();

        private CDRReportViewModel Cdr() =>
            new CDRReportViewModel(Settings(), new EventAggregator(), errors, new CDRReportService(server, StatisticsSetup.Mapper())) { CompanyId = 7, FromDate = From, ToDate = To };

        [Fact]
        public async Task The_cdr_screen_starts_on_call_duration_and_the_dropdown_switches_report_once()
        {
            var screen = Cdr();
            await screen.LoadData();
            var duration = Assert.IsType<ObservableCollection<CDRCallDurationReport>>(screen.CDRSource);
            Assert.Equal(("4000", "Anna", 3), (duration[0].Number, duration[0].Name, duration[0].Calls));

            screen.rDrpCDRReports_SelectedIndexChanged(null, new PositionChangedEventArgs(0));
            screen.rDrpCDRReports_SelectedIndexChanged(null, new PositionChangedEventArgs(0));

            Assert.Equal(7, Assert.Single(Assert.IsType<ObservableCollection<CDRConcurrentCallReport>>(screen.CDRSource)).Calls);
            Assert.Equal(new[] { "duration 7 2024-01-02..2024-01-31", "concurrent 7 2024-01-02..2024-01-31" }, server.Calls);
            Assert.False(screen.ShowBusyIndicator);
        }

        [Fact]
        public async Task A_refused_report_shows_the_errors_and_keeps_the_rows_on_screen()
        {
            var screen = Cdr();
            await screen.LoadData();
            var shownRows = screen.CDRSource;
            server.Failing = true;

            await screen.LoadData();

            var shown = Assert.Single(errors.Shown);
            Assert.Equal(("Load Data", StatisticsServer.Refusal), (shown.Message, Assert.Single(shown.Errors)));
            Assert.Same(shownRows, screen.CDRSource);
        }

        [Fact]
        public async Task Callbacks_are_listed_newest_first_and_named_after_their_queue()
        {
            server.QueueCalls.Add(new QueueCallToCustomerDTO { NumberCalled = "old", StartTime = From, QueueExtension = 600 });
            server.QueueCalls.Add(new QueueCallToCustomerDTO { NumberCalled = "new", StartTime = To, QueueExtension = 601 });
            server.QueueCalls.Add(new QueueCallToCustomerDTO { NumberCalled = "none", StartTime = From.AddDays(1) });
            server.Queues.Add(new QueueDTO { Extension = 600, Name = "Support" });
            var screen = new QueueCallbackListViewModel(Settings(), new EventAggregator(), new QueueCallbackService(server, StatisticsSetup.Mapper()), errors, server) { CompanyId = 7 };

            await screen.LoadData();

            Assert.Equal(new[] { ("new", (string)null), ("none", null), ("old", "Support") }, screen.Callbacks.Select(x => (x.NumberCalled, x.QueueName)));
            Assert.Equal(new[] { "callbacks 7", "queues 7 True" }, server.Calls);
            Assert.Empty(errors.Shown);
        }

        [Fact]
        public async Task The_queue_report_needs_a_queue_and_loads_the_chosen_report_for_it()
        {
            server.Agents.Add(new QueueAgentReportDTO { Name = "Bo", Agent = "SIP/12", Calls = 4, Date = "2024-01-02" });
            var screen = new QueueReportViewModel(Settings(), new EventAggregator(), errors, new QueueReportService(server, StatisticsSetup.Mapper()))
            { CompanyId = 7, ReportType = QueueReportType.Agent, CustomServiceLevel = 20 };

            await screen.LoadData();
            Assert.Empty(server.Calls);

            screen.SelectedQueue = "600";
            await screen.LoadData();
            var agent = Assert.Single(Assert.IsType<ObservableCollection<QueueAgentReport>>(screen.QueueReports));
            Assert.Equal(("Bo", "SIP/12", 4d), (agent.AgentName, agent.Agent, agent.Calls));

            screen.ReportType = QueueReportType.Incoming_Numbers_without_grouping;
            screen.FromDate = From;
            screen.ToDate = To;
            await screen.LoadData();
            Assert.Equal("555", Assert.Single(Assert.IsType<ObservableCollection<QueueIncomingCallsReport>>(screen.QueueReports)).Number);
            Assert.Equal(new[] { "agent 7 600 20", "incoming calls 7 600 20 2024-01-02..2024-01-31" }, server.Calls);
        }

        [Fact]
        public async Task Tele_statistics_load_only_after_the_refresh_button_and_operator_1_also_asks_for_6()
        {
            var web = new TeleStatisticsHandler();
            var settings = Settings(wlOperator: 1);
            var service = new TeleStatisticService(new TeleStatisticRepository(new HttpClient(web), settings), StatisticsSetup.Mapper());
            var screen = new TeleStatisticViewModel(settings, new EventAggregator(), service, StatisticsSetup.Mapper());

            screen.Handle(new RefreshEvent(false, 7, RefreshReason.Ribbon, From.AddHours(15), To));
            await screen.LoadData();
            Assert.Empty(web.Requests);

            screen.Handle(new RefreshEvent(false, 7, RefreshReason.ButtonClicked, From.AddHours(15), To));
            for (int i = 0; i < 100 && !screen.FixnetStatistics.Any(); i++) await Task.Delay(50);
            await screen.LoadData();

            var row = Assert.Single(screen.FixnetStatistics);
            Assert.Equal(("Calls", "Fixnet", 12.5m), (row.Name, row.ProductName, row.Amount));
            Assert.Equal("http://127.0.0.1:5000/api/v1/TeleStatistics?teleType=0&wlOperators=1&wlOperators=6&startTime=2024-01-02&endTime=2024-01-31", Assert.Single(web.Requests));
        }

        [Fact]
        public void The_module_gives_the_screens_what_they_need_and_the_mappings_the_services_use_are_complete()
        {
            var builder = new ContainerBuilder();
            new StatisticConfiguration().RegisterIoC(builder);
            // What the shell and the other modules register.
            builder.RegisterInstance(server).As<ICDRClient>().As<IQueueCallbackClient>().As<IQueueReportClient>().As<IQueueClient>();
            builder.RegisterInstance(errors).As<IDialogHandler>();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
            builder.RegisterInstance(Settings());
            builder.RegisterInstance(new HttpClient(new TeleStatisticsHandler()));
            builder.RegisterInstance(StatisticsSetup.Mapper());

            using var container = builder.Build();

            Assert.NotNull(container.Resolve<CDRReportViewModel>());
            Assert.NotNull(container.Resolve<QueueCallbackListViewModel>());
            Assert.NotNull(container.Resolve<QueueReportViewModel>());
            Assert.NotNull(container.Resolve<TeleStatisticViewModel>());
            // The services map only from the transfer objects to the rows (and TeleStatistic to the
            // broadband row); every member of those rows must be filled.
            var provider = StatisticsSetup.Mapper().ConfigurationProvider;
            var used = provider.GetAllTypeMaps().Where(x => x.SourceType.Namespace.StartsWith("Statistics.Contracts") || x.DestinationType == typeof(DravilorTeleStatistic)).ToList();
            Assert.Equal(21, used.Count);
            used.ForEach(provider.AssertConfigurationIsValid);
        }
    }
}
