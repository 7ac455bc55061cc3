using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BackendService.Contracts.Enums.RunProgramSettings;
using Caliburn.Micro;
using Communicator.Services.DTO;
using Communicator.Services.DTO.RunProgramDTOs;
using CommunicatorAPIService;
using Enterprise.Tests.ServicesStandIn;
using Events;
using Newtonsoft.Json;
using RunPrograms.Model;
using RunPrograms.ViewModels;
using Xunit;

namespace Enterprise.Tests.RunPrograms
{
    public class RunProgramsListViewModelTests : IDisposable
    {
        /// <summary>
        /// Passes every call on to the services stand-in, except the signed-in employee
        /// ("Employees/Current"), which the stand-in can't give as one object: answered here.
        /// </summary>
        private class SignedIn : DelegatingHandler
        {
            public SignedIn() : base(new HttpClientHandler()) { }

            /// <summary>
            /// The match is on the path suffix only, so the query string and host do not matter.
            /// Employee 5 is the value the new-rule test expects as EmployeeID.
            /// </summary>
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
                request.RequestUri.AbsolutePath.EndsWith("/Employees/Current")
                    ? Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(JsonConvert.SerializeObject(new Employee { ID = 5, Name = "Eva" }), Encoding.UTF8, "application/json") })
                    : base.SendAsync(request, cancellationToken);
        }

        /// <summary>
        /// Each OpenPageEvent published on the aggregator overwrites Opened, so a test sees the
        /// last page opened.
        /// </summary>
        private class PageOpener : IHandle<OpenPageEvent>
        {
            public OpenPageEvent Opened;

            public void Handle(OpenPageEvent message) => Opened = message;
        }

        /// <summary>
        /// Polls up to 200 times with 10 ms delays, about two seconds or more. The final Assert
        /// turns a timeout into a test failure instead of a hang.
        /// </summary>
        private static async Task Until(Func<bool> done)
        {
            for (var i = 0; i < 200 && !done(); i++) await Task.Delay(10);
            Assert.True(done());
        }

        private readonly StandIn standIn = new StandIn();

        public void Dispose() => standIn.Dispose();

        private (RunProgramsListViewModel, EventAggregator) Screen()
        {
            CommunicatorRepository.ServiceUrl = standIn.Configuration["CommunicatorUrl"];
            // The enums are stored as ints in the DTO. The first test expects them back as enums:
            // WebRequest, SelectedLocations and Post.
            standIn.Seed("/communicator/api/CommunicatorDataService/v1/RunPrograms",
                new RunProgramDTO { ID = 1, CompanyID = 7, Name = "CRM lookup", ProgramType = (int)ProgramType.WebRequest, ScopeType = (int)ScopeType.SelectedLocations, WebRequestMethodType = (int)WebRequestMethodType.Post },
                new RunProgramDTO { ID = 2, CompanyID = 7, Name = "Notepad", ProgramType = (int)ProgramType.RunProgram });
            var events = new EventAggregator();
            // The repository is assigned through the screen's field, so the screen's calls go
            // through SignedIn.
            var screen = new RunProgramsListViewModel(events) { repository = new CommunicatorRepository("eva", "secret", new SignedIn()) };
            return (screen, events);
        }

        [Fact]
        public async Task A_company_change_lists_that_companys_run_programs_for_the_signed_in_employee()
        {
            var (screen, _) = Screen();

            // Handle returns before the programs arrive, so the assertions wait on Until.
            screen.Handle(new CompanyChangedEvent(7));

            // The test waits for both rows and for the busy flag to clear, so it never asserts on
            // a load that is still running.
            await Until(() => screen.RunPrograms.Count == 2 && !screen.ShowBusyIndicator);
            Assert.Equal(new[] { "CRM lookup", "Notepad" }, screen.RunPrograms.Select(r => r.Name));
            var lookup = screen.RunPrograms[0];
            Assert.Equal(ProgramType.WebRequest, lookup.Choice);
            Assert.Equal(ScopeType.SelectedLocations, lookup.ScopeType);
            Assert.Equal(WebRequestMethodType.Post, lookup.WebRequestMethodType);
            // The DTO set no phone status, so the model is expected to leave it null.
            Assert.Null(lookup.PhoneStatusType);
        }

        [Fact]
        public async Task A_new_run_program_opens_the_details_as_a_private_rule_of_the_company_and_employee()
        {
            var (screen, events) = Screen();
            var opener = new PageOpener();
            events.Subscribe(opener);
            screen.Handle(new CompanyChangedEvent(7));
            // The company's load finishes before NewEvent is handled, so the new rule is built
            // after the screen has its data.
            await Until(() => screen.RunPrograms.Count == 2);

            screen.Handle(new NewEvent());

            await Until(() => opener.Opened != null);
            Assert.Equal(typeof(RunProgramDetailsViewModel), opener.Opened.ViewModelType);
            // IsType requires the exact tuple type: the model together with the repository the
            // details screen should use.
            var opened = Assert.IsType<Tuple<RunProgramModel, ICommunicatorRepository>>(opener.Opened.Selected);
            // ID 0 means the rule has no ID yet. It is expected to be Private, to take company 7
            // from the company change and employee 5 from SignedIn.
            Assert.Equal(0, opened.Item1.DTO.ID);
            Assert.Equal(ScopeType.Private, opened.Item1.ScopeType);
            Assert.Equal(7, opened.Item1.DTO.CompanyID);
            Assert.Equal(5, opened.Item1.DTO.EmployeeID);
            // The details screen gets the list screen's own repository instance.
            Assert.Same(screen.repository, opened.Item2);
        }

        [Fact]
        public async Task A_second_company_change_shows_only_the_new_companys_locations_and_employees()
        {
            // This repository has no SignedIn handler, because the details screen here reads only
            // locations and employees.
            CommunicatorRepository.ServiceUrl = standIn.Configuration["CommunicatorUrl"];
            // Rows of companies 7 and 8 are seeded so the test can show that the second change
            // replaces the lists instead of appending to them.
            standIn.Seed("/communicator/api/CommunicatorDataService/v1/CompanyLocations", new { id = 1, name = "Aarhus", company = 7 }, new { id = 2, name = "Odense", company = 8 });
            standIn.Seed("/communicator/api/CommunicatorDataService/v1/Employees", new { id = 3, name = "Eva", company = 7 }, new { id = 4, name = "Ole", company = 8 });
            using var repository = new CommunicatorRepository("eva", "secret");
            var details = new RunProgramDetailsViewModel(new EventAggregator(), null) { repository = repository, RunProgram = new RunProgramModel(new RunProgramDTO { CompanyID = 7 }) };

            details.Handle(new CompanyChangedEvent(7));
            // The test waits for the first company's single employee before switching, so the
            // first load cannot land after the second.
            await Until(() => details.Employees.Count == 1);
            details.Handle(new CompanyChangedEvent(8));
            // Ole's arrival marks the second load as done. The Single checks that follow prove
            // Aarhus and Eva are gone.
            await Until(() => details.Employees.Any(e => e.ID == 4));

            Assert.Equal("Odense", Assert.Single(details.Locations).Name);
            Assert.Equal("Ole", Assert.Single(details.Employees).EmployeeName);
        }

        [Fact]
        public async Task Saving_a_rule_sends_it_with_its_tombstoned_links_to_the_service()
        {
            CommunicatorRepository.ServiceUrl = standIn.Configuration["CommunicatorUrl"];
            using var repository = new CommunicatorRepository("eva", "secret");
            // The angle-bracket placeholder in the Uri must reach the service unchanged.
            var rule = new RunProgramDTO { ID = 4, CompanyID = 7, Name = "Dial", Uri = "http://127.0.0.1/?n=<%CallerNumber%>" };
            // A tombstoned link is still part of the saved rule and must be sent with it.
            rule.Locations.Add(new RunProgramLocationDTO { RunProgramID = 4, LocationID = 9, Tombstone = new DateTime(2024, 1, 2) });

            await repository.SaveDTO(rule);

            var sent = JsonConvert.DeserializeObject<RunProgramDTO>(Assert.Single(standIn.Stored("/communicator/api/CommunicatorDataService/v1/RunPrograms")).ToJsonString());
            Assert.Equal("http://127.0.0.1/?n=<%CallerNumber%>", sent.Uri);
            Assert.Equal(new DateTime(2024, 1, 2), Assert.Single(sent.Locations).Tombstone);
        }
    }
}
