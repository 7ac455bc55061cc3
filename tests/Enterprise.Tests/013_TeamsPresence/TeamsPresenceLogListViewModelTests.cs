/*
 * Checks TeamsPresenceLogListViewModel over a StandIn seeded with four presence changes of company
 * 7. The tests cover the date range of the first load, the newest-first order, filtering by
 * employee, clearing the filters, and reloading when a RefreshEvent arrives. The StandIn host
 * writes every request line to a shared writer. Ranges parses the fromDate and toDate of each
 * presence log read from that writer, so the tests assert on what was asked as well as on what is
 * shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using Events;
using TeamsPresence.Contracts.Enums;
using TeamsPresence.Repositories;
using TeamsPresence.Services;
using TeamsPresence.ViewModels;
using Xunit;

namespace Enterprise.Tests.Teams
{
    public class TeamsPresenceLogListViewModelTests : IDisposable
    {
        private readonly StandIn standIn = new StandIn();
        private readonly StringWriter requests = new StringWriter();

        public TeamsPresenceLogListViewModelTests()
        {
            // TextWriter.Synchronized wraps the writer in a lock, because the host may log from
            // its own threads while a test reads the text.
            standIn.Host.Log = TextWriter.Synchronized(requests);
            standIn.Seed("/office/Teams/v1/PresenceLogs/7",
                new { id = 1, employeeId = 5, companyId = 7, platform = 1, activity = 1, availability = 1, created = "2024-03-01T08:00:00Z", employee = new { employeeId = 5 } },
                new { id = 2, employeeId = 9, companyId = 7, platform = 2, activity = 0, availability = 0, created = "2024-03-01T09:00:00Z", employee = new { employeeId = 9 } },
                new { id = 3, employeeId = 2, companyId = 7, platform = 1, activity = 3, availability = 2, created = "2024-03-01T10:00:00Z", employee = new { employeeId = 2 } },
                new { id = 4, employeeId = 5, companyId = 7, platform = 1, activity = 0, availability = 0, created = "2024-03-01T11:00:00Z", employee = new { employeeId = 5 } });
        }

        public void Dispose() => standIn.Dispose();

        /// <summary>
        /// Each call builds a fresh screen for company 7. An aggregator may be passed in so a test
        /// can publish the events the screen handles.
        /// </summary>
        private TeamsPresenceLogListViewModel Screen(IEventAggregator events = null) =>
            new TeamsPresenceLogListViewModel(standIn.Configuration, events ?? new EventAggregator(),
                new PresenceLogService(new PresenceLogRepository(new HttpClient(), standIn.Configuration), TeamsSetup.Mapper()),
                new RecordingDialogHandler()) { CompanyId = 7 };

        /// <summary>The from/to dates of each presence log read the stand-in answered.</summary>
        private List<(DateTime From, DateTime To)> Ranges() =>
            requests.ToString().Split('\n').Where(x => x.Contains("/PresenceLogs/7?")).Select(line =>
            {
                // Takes the second space-separated field of a logged line as the path and query.
                // It splits the query at '&' and each pair at its first '=' only, then unescapes
                // each value and parses it as a date in UTC. Every query parameter of these reads
                // must therefore be a date.
                var query = line.Split(' ')[1].Split('?')[1].Split('&').Select(x => x.Split(new[] { '=' }, 2))
                    .ToDictionary(x => x[0], x => DateTime.Parse(Uri.UnescapeDataString(x[1])).ToUniversalTime());
                return (query["fromDate"], query["toDate"]);
            }).ToList();

        [Fact]
        public async Task Loading_asks_for_the_last_month_and_lists_the_changes_newest_first()
        {
            var screen = Screen();

            await screen.LoadData();

            var (from, to) = Assert.Single(Ranges());
            // A month back from now spans 28 to 31 days, and the end must lie between zero and
            // five minutes before the check.
            Assert.InRange((to - from).TotalDays, 28, 31);
            Assert.InRange((DateTime.UtcNow - to).TotalMinutes, 0, 5);
            // Ids 4, 3, 2, 1 follow the created times from latest to earliest. Item 3, with
            // activity 3, shows as Away, and item 2, with platform 2, shows as PBX.
            Assert.Equal(new[] { 4, 3, 2, 1 }, screen.PresenceLogs.Select(x => x.Id));
            Assert.Equal(Activity.Away, screen.PresenceLogs[1].Activity);
            Assert.Equal(Platform.PBX, screen.PresenceLogs[2].Platform);
        }

        [Fact]
        public async Task An_employee_filter_shows_each_chosen_employees_changes_newest_first()
        {
            var screen = Screen();
            await screen.LoadData();

            // Values are matched as text against EmployeeId, and the two employees' rows are
            // joined. Only id 3, of employee 2, is left out, and the newest-first order holds.
            screen.Filters = new Dictionary<string, List<string>> { ["EmployeeId"] = new List<string> { "9", "5" } };
            screen.FilterData();

            Assert.Equal(new[] { 4, 2, 1 }, screen.PresenceLogs.Select(x => x.Id));
        }

        [Fact]
        public async Task Clearing_the_filters_lists_every_change_again()
        {
            var screen = Screen();
            await screen.LoadData();
            screen.Filters = new Dictionary<string, List<string>> { ["EmployeeId"] = new List<string> { "9" } };
            screen.FilterData();

            // An empty dictionary removes every filter, so all four changes are listed again in
            // the same order.
            screen.Filters = new Dictionary<string, List<string>>();
            screen.FilterData();

            Assert.Equal(new[] { 4, 3, 2, 1 }, screen.PresenceLogs.Select(x => x.Id));
        }

        [Fact]
        public async Task A_refresh_reloads_with_the_dates_it_carries_and_keeps_the_others()
        {
            var events = new EventAggregator();
            var screen = Screen(events);
            var from = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            var to = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc);

            // The first event carries both dates, while the second carries only a new start. The
            // second request must reuse the end date of the first event.
            events.PublishOnCurrentThread(new RefreshEvent(true, 7, fromDate: from, toDate: to));
            events.PublishOnCurrentThread(new RefreshEvent(true, 7, fromDate: from.AddDays(10)));
            // The reloads run asynchronously, so the test polls the log every 50 ms, at most 100
            // times (about five seconds), until two ranges appear.
            for (int i = 0; i < 100 && Ranges().Count < 2; i++)
            {
                await Task.Delay(50);
            }

            // Ordering by start makes the check independent of which reload reached the host
            // first.
            Assert.Equal(new[] { (from, to), (from.AddDays(10), to) }, Ranges().OrderBy(x => x.From));
        }
    }
}
