/*
 * Tests MessagesListViewModel and MessageDetailsViewModel through a CommunicatorRepository whose
 * HTTP handler is a SignedIn instance. Requests go to the StandIn service unless they ask for the
 * current employee. Screen points the repository's static ServiceUrl at the StandIn, seeds two
 * templates for company 7, and returns the screen together with its handler and event aggregator.
 * A CompanyChangedEvent starts loading on the thread pool, so the tests poll with Until rather
 * than await the screen. SignedIn records each request path and the last Authorization header.
 * Tests use these to count hits per endpoint and to check the Basic credentials.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using Communicator.Services.DTO;
using CommunicatorAPIService;
using Events;
using MessageTemplates.Model;
using MessageTemplates.ViewModels;
using Newtonsoft.Json;
using Xunit;

namespace Enterprise.Tests.MessageTemplates
{
    public class MessagesListViewModelTests : IDisposable
    {
        /// <summary>
        /// Passes every call on to the services stand-in and counts them, except the signed-in
        /// employee ("Employees/Current"), which the stand-in can't give as one object: answered here.
        /// </summary>
        private class SignedIn : DelegatingHandler
        {
            /// <summary>
            /// Requests may run on different threads, so every access to this list is done under a
            /// lock on the list itself.
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            /// <summary>
            /// Only the latest request's header is kept; each send overwrites it.
            /// </summary>
            public string Authorization;

            public SignedIn() : base(new HttpClientHandler()) { }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var path = request.RequestUri.AbsolutePath;
                lock (Calls) Calls.Add(path);
                Authorization = request.Headers.Authorization?.ToString();
                // The current employee is answered here with ID 5. The seeded private template and
                // the new-template test rely on that ID. Every other path goes on to the inner
                // HttpClientHandler.
                return path.EndsWith("/Employees/Current")
                    ? Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(JsonConvert.SerializeObject(new Employee { ID = 5, Name = "Eva" }), Encoding.UTF8, "application/json") })
                    : base.SendAsync(request, cancellationToken);
            }

            public int Count(string pathEnd)
            {
                // Counts the recorded paths that end with the given text. "/MessageTemplates"
                // matches only the template list requests.
                lock (Calls) return Calls.Count(c => c.EndsWith(pathEnd));
            }
        }

        private class PageOpener : IHandle<OpenPageEvent>
        {
            public OpenPageEvent Opened;

            /// <summary>
            /// Keeps only the most recent OpenPageEvent. It stays null until one is published.
            /// </summary>
            public void Handle(OpenPageEvent message) => Opened = message;
        }

        /// <summary>Waits for the lists the screens fill on the thread pool (read while one is still being filled, they are read again).</summary>
        private static async Task Until(Func<bool> done)
        {
            // A read that throws InvalidOperationException, as enumerating a list being changed
            // does, counts as not done yet.
            bool Done() { try { return done(); } catch (InvalidOperationException) { return false; } }
            // Polls every 10 ms, at most 200 times (about two seconds). The final assert then
            // reads the condition once more without catching, so a timeout fails the test.
            for (var i = 0; i < 200 && !Done(); i++) await Task.Delay(10);
            Assert.True(done());
        }

        private const string Templates = "/communicator/api/CommunicatorDataService/v1/MessageTemplates";
        private readonly StandIn standIn = new StandIn();

        public void Dispose() => standIn.Dispose();

        private (MessagesListViewModel, SignedIn, EventAggregator) Screen()
        {
            // ServiceUrl is static, so each test sets it to its own StandIn's address before a
            // repository is built.
            CommunicatorRepository.ServiceUrl = standIn.Configuration["CommunicatorUrl"];
            standIn.Seed(Templates,
                new MessageTemplate { ID = 1, CompanyID = 7, Name = "Busy", IsGlobal = true },
                new MessageTemplate { ID = 2, CompanyID = 7, Name = "Away", IsPrivate = true, EmployeeID = 5 });
            var server = new SignedIn();
            var events = new EventAggregator();
            // The repository is assigned after construction, so the screen's requests pass through
            // this SignedIn handler.
            var screen = new MessagesListViewModel(events) { repository = new CommunicatorRepository("eva", "secret", server) };
            return (screen, server, events);
        }

        [Fact]
        public async Task A_company_change_lists_the_templates_the_signed_in_employee_may_see()
        {
            var (screen, server, _) = Screen();

            screen.Handle(new CompanyChangedEvent(7));

            await Until(() => screen.MessageTemplates.Count == 2 && !screen.ShowBusyIndicator);
            Assert.Equal(new[] { "Busy", "Away" }, screen.MessageTemplates.Select(t => t.Name));
            Assert.Equal(7, screen.CompanyId);
            // The expected header is "Basic" followed by the base64 of user, colon and password,
            // from the credentials the repository was built with.
            Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("eva:secret")), server.Authorization);
        }

        [Fact]
        public async Task The_same_company_again_does_not_reload_but_a_refresh_does()
        {
            var (screen, server, _) = Screen();
            screen.Handle(new CompanyChangedEvent(7));
            await Until(() => screen.MessageTemplates.Count == 2);

            // The same company again still fetches the current employee, which makes the count 2,
            // but it must not reload the templates.
            screen.Handle(new CompanyChangedEvent(7));
            await Until(() => server.Count("/Employees/Current") == 2);
            // The extra pause gives a late template reload time to be counted before the single
            // request is asserted.
            await Task.Delay(100);
            Assert.Equal(1, server.Count("/MessageTemplates"));

            standIn.Seed(Templates, new MessageTemplate { ID = 3, CompanyID = 7, Name = "Lunch" });
            // The third seeded template can only appear if RefreshEvent reloads, even though the
            // company has not changed.
            screen.Handle(new RefreshEvent(false, 7));
            await Until(() => screen.MessageTemplates.Count == 3);
        }

        [Fact]
        public async Task The_details_offer_only_the_locations_and_employees_of_the_company_changed_to_last()
        {
            const string Service = "/communicator/api/CommunicatorDataService/v1/";
            CommunicatorRepository.ServiceUrl = standIn.Configuration["CommunicatorUrl"];
            // Each company gets one location and one employee. After the switch to 8, only company
            // 8's entries may remain, so the lists are replaced, not appended to.
            standIn.Seed(Service + "CompanyLocations", new { id = 1, company = 7, name = "Vest" }, new { id = 2, company = 8, name = "Nord" });
            standIn.Seed(Service + "Employees", new { id = 5, company = 7, name = "Eva" }, new { id = 6, company = 8, name = "Ole" });
            var details = new MessageDetailsViewModel(new EventAggregator()) { repository = new CommunicatorRepository("eva", "secret", new SignedIn()) };

            details.Handle(new CompanyChangedEvent(7));
            // Waiting for company 7's data first means a result for 7 that arrives late would show
            // up in the final assertions.
            await Until(() => details.Employees.Any(e => e.ID == 5));
            details.Handle(new CompanyChangedEvent(8));
            await Until(() => details.Locations.Any(l => l.ID == 2) && details.Employees.Any(e => e.ID == 6));

            Assert.Equal(new[] { "Nord" }, details.Locations.Select(l => l.Name));
            Assert.Equal(new[] { "Ole" }, details.Employees.Select(e => e.EmployeeName));
        }

        [Fact]
        public async Task A_new_template_opens_the_details_as_a_private_template_of_the_company_and_employee()
        {
            var (screen, _, events) = Screen();
            var opener = new PageOpener();
            events.Subscribe(opener);
            screen.Handle(new CompanyChangedEvent(7));
            await Until(() => screen.MessageTemplates.Count == 2);

            // NewEvent is expected to publish an OpenPageEvent for the details screen. It should
            // carry a new private template (ID 0, company 7, the signed-in employee 5) and the
            // screen's own repository instance.
            screen.Handle(new NewEvent());

            await Until(() => opener.Opened != null);
            Assert.Equal(typeof(MessageDetailsViewModel), opener.Opened.ViewModelType);
            var opened = Assert.IsType<Tuple<MessageTemplateModel, ICommunicatorRepository>>(opener.Opened.Selected);
            Assert.Equal(0, opened.Item1.ID);
            Assert.True(opened.Item1.IsPrivate);
            Assert.Equal(7, opened.Item1.DTO.CompanyID);
            Assert.Equal(5, opened.Item1.DTO.EmployeeID);
            Assert.Same(screen.repository, opened.Item2);
        }
    }
}
