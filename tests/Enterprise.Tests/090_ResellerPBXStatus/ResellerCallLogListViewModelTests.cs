using System;
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients.EmployeeAPI;
using ApiClients.ResellerStatusAPI;
using ApiClients.ResellerStatusAPI.Interfaces;
using Autofac;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using Microsoft.Extensions.Configuration;
using ResellerPBXStatus.Configurations;
using ResellerPBXStatus.ViewModels;
using ResellerPBXStatus.ViewModels.Dialogs;
using WPFDialogs.Interfaces;
using Xunit;

namespace Enterprise.Tests.ResellerStatus
{
    public class ResellerCallLogListViewModelTests : IDisposable
    {
        private readonly StandIn standIn = ResellerSetup.CompanySeven();

        public void Dispose() => standIn.Dispose();

        [Fact]
        public async Task Without_a_period_the_call_logs_of_the_current_month_are_listed()
        {
            // The stand-in lists the logs whose period properties equal the query's, so only the
            // log kept under this month's period comes back.
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // The first log's period runs from day 1 of this month to its last day: for a 31-day
            // month, AddMonths(1) then AddDays(-1) gives day 31. The second log covers the whole
            // previous month, so it must not be listed. Both bounds use the round-trip "O" format.
            standIn.Seed(ResellerSetup.CallLogsPath,
                new { id = 5, callId = "c1", sequenceNumber = 2, state = "ANSWERED", timestamp = "2024-03-01T08:00:00", fromDate = first.ToString("O"), toDate = first.AddMonths(1).AddDays(-1).ToString("O") },
                new { id = 6, callId = "c0", fromDate = first.AddMonths(-1).ToString("O"), toDate = first.AddDays(-1).ToString("O") });
            // No gateway is passed, so CallLogList builds a pass-through ResellerGateway that
            // refuses nothing.
            var screen = ResellerSetup.CallLogList(standIn, new ResellerErrors());

            await screen.LoadData();

            var log = Assert.Single(screen.CallLogs);
            // The four seeded fields of log 5 must arrive on the row through the service's
            // mapping.
            Assert.Equal((5L, "c1", 2, "ANSWERED"), (log.Id, log.CallId, log.SequenceNumber, log.State));
        }

        [Fact]
        public async Task A_failed_load_shows_the_error_and_keeps_the_shown_logs()
        {
            // A single log is seeded, so the first load fills the list with exactly one row.
            standIn.Seed(ResellerSetup.CallLogsPath, new { id = 5 });
            var errors = new ResellerErrors();
            var gateway = new ResellerGateway();
            var screen = ResellerSetup.CallLogList(standIn, errors, gateway);
            await screen.LoadData();
            // Forbid is called only after the first load, so only the second load gets 403. The
            // path must match the client's request path exactly, without host or query.
            gateway.Forbid(ResellerSetup.CallLogsPath);

            await screen.LoadData();

            // ResellerErrors joins the screen's message and the reported error as "message:
            // error", giving exactly one shown string.
            Assert.Equal(new[] { "Load Call Logs: No access to get lorvano call logs" }, errors.Shown);
            // The row from the first load stays in the list.
            Assert.Single(screen.CallLogs);
        }

        [Fact]
        public void The_module_registers_the_screens_and_the_mapping_profile_is_complete()
        {
            // The module registers its own types first. The lines after it add what the shell
            // normally provides, so every constructor dependency can be resolved.
            var builder = new ContainerBuilder();
            new ResellerStatusConfiguration().RegisterIoC(builder);
            // What the shell registers.
            builder.RegisterInstance(standIn.Configuration).As<IConfiguration>();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
            builder.RegisterType<WindowManager>().As<IWindowManager>().SingleInstance();
            builder.RegisterType<ResellerErrors>().As<IDialogHandler>();
            builder.RegisterInstance(new HttpClient());
            builder.RegisterInstance(ResellerSetup.Mapper());
            builder.RegisterType<ResellerMobileClient>().As<IResellerMobileClient>();
            builder.RegisterType<LorvaNoCallLogClient>().As<ILorvaNoCallLogClient>();
            builder.RegisterType<EmployeeClient>().As<IEmployeeClient>();

            using var container = builder.Build();

            // Autofac throws on Resolve if any dependency in a screen's graph is missing, so these
            // asserts pass only when each whole graph resolves.
            Assert.NotNull(container.Resolve<ResellerMobileListViewModel>());
            Assert.NotNull(container.Resolve<ResellerCallLogListViewModel>());
            Assert.NotNull(container.Resolve<ResellerMobileDetailViewModel>());
            // AssertConfigurationIsValid throws if any destination member in the profile's maps is
            // left unmapped.
            ResellerSetup.Mapper().ConfigurationProvider.AssertConfigurationIsValid();
        }
    }
}
