using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Caliburn.Micro;
using CommonDTO;
using Events;
using TeamsPresence.Contracts.Enums;
using TeamsPresence.Interfaces.Services;
using TeamsPresence.Presentation;
using TeamsPresence.Repositories;
using TeamsPresence.Services;
using TeamsPresence.ViewModels;
using Xunit;

namespace Enterprise.Tests.Teams
{
    public class TeamsPresenceLogListViewModelTests
    {
        private const string Logs = "{\"success\":true,\"data\":[" +
            "{\"id\":1,\"employeeId\":5,\"platform\":1,\"activity\":1,\"availability\":1,\"created\":\"2024-03-01T08:00:00Z\",\"employee\":{\"employeeId\":5}}," +
            "{\"id\":2,\"employeeId\":9,\"platform\":2,\"activity\":0,\"availability\":0,\"created\":\"2024-03-01T09:00:00Z\",\"employee\":{\"employeeId\":9}}," +
            "{\"id\":3,\"employeeId\":2,\"platform\":1,\"activity\":3,\"availability\":2,\"created\":\"2024-03-01T10:00:00Z\",\"employee\":{\"employeeId\":2}}," +
            "{\"id\":4,\"employeeId\":5,\"platform\":1,\"activity\":0,\"availability\":0,\"created\":\"2024-03-01T11:00:00Z\",\"employee\":{\"employeeId\":5}}]}";

        private static TeamsPresenceLogListViewModel Screen(IPresenceLogService service, IEventAggregator events = null) =>
            new TeamsPresenceLogListViewModel(TeamsSetup.Configuration(), events ?? new EventAggregator(), service, new RecordingDialogHandler()) { CompanyId = 7 };

        private static TeamsPresenceLogListViewModel Screen(TeamsServiceHandler service) =>
            Screen(new PresenceLogService(new PresenceLogRepository(new HttpClient(service), TeamsSetup.Configuration()), TeamsSetup.Mapper()));

        [Fact]
        public async Task Loading_asks_for_the_last_month_and_lists_the_changes_newest_first()
        {
            var service = new TeamsServiceHandler(Logs);
            var screen = Screen(service);

            await screen.LoadData();

            var uri = new Uri(service.Requests.Single().Uri);
            Assert.Equal("/Teams/v1/PresenceLogs/7", uri.AbsolutePath);
            var query = uri.Query.TrimStart('?').Split('&').Select(x => x.Split(new[] { '=' }, 2)).ToDictionary(x => x[0], x => DateTime.Parse(x[1]).ToUniversalTime());
            Assert.InRange((query["toDate"] - query["fromDate"]).TotalDays, 28, 31);
            Assert.InRange((DateTime.UtcNow - query["toDate"]).TotalMinutes, 0, 5);
            Assert.Equal(new[] { 4, 3, 2, 1 }, screen.PresenceLogs.Select(x => x.Id));
            Assert.Equal(Activity.Away, screen.PresenceLogs[1].Activity);
            Assert.Equal(Platform.PBX, screen.PresenceLogs[2].Platform);
        }

        [Fact]
        public async Task An_employee_filter_shows_each_chosen_employees_changes_newest_first()
        {
            var screen = Screen(new TeamsServiceHandler(Logs));
            await screen.LoadData();

            screen.Filters = new Dictionary<string, List<string>> { ["EmployeeId"] = new List<string> { "9", "5" } };
            screen.FilterData();

            Assert.Equal(new[] { 4, 2, 1 }, screen.PresenceLogs.Select(x => x.Id));
        }

        private class RecordingPresenceLogService : IPresenceLogService
        {
            public List<(DateTime From, DateTime To)> Ranges { get; } = new();

            public Task<ResponseDTO<List<PresenceLog>>> GetPresenceLogs(int companyId, DateTime fromDate, DateTime toDate)
            {
                Ranges.Add((fromDate, toDate));
                return Task.FromResult(new ResponseDTO<List<PresenceLog>>(new List<PresenceLog>()));
            }

            public Task<ResponseDTO<List<PresenceLog>>> GetPresenceLogs(int companyId, int employeeId) => throw new NotSupportedException();
        }

        [Fact]
        public void A_refresh_reloads_with_the_dates_it_carries_and_keeps_the_others()
        {
            var service = new RecordingPresenceLogService();
            var events = new EventAggregator();
            Screen(service, events);
            var from = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            var to = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Utc);

            events.PublishOnCurrentThread(new RefreshEvent(true, 7, fromDate: from, toDate: to));
            events.PublishOnCurrentThread(new RefreshEvent(true, 7, fromDate: from.AddDays(10)));

            Assert.Equal(new[] { (from, to), (from.AddDays(10), to) }, service.Ranges);
        }
    }
}
