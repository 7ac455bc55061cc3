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
    public class RunProgramsListViewModelTests
    {
        /// <summary>
        /// The communicator data API's reads in memory: the signed-in employee and the rules per
        /// company. The repository reads them as bare JSON, which the services stand-in (answering
        /// in its ResponseDTO envelope) can't give; the save goes to the stand-in.
        /// </summary>
        private class CommunicatorServer : HttpMessageHandler
        {
            public readonly List<RunProgramDTO> RunPrograms = new List<RunProgramDTO>();

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var path = request.RequestUri.PathAndQuery;
                object answer = null;
                if (path == "/api/CommunicatorDataService/v1/Employees/Current")
                    answer = new Employee { ID = 5, Name = "Eva" };
                else if (path == "/api/CommunicatorDataService/v1/RunPrograms?company=7&employee=5")
                    answer = RunPrograms.Where(r => r.CompanyID == 7).ToList();
                return answer == null
                    ? new HttpResponseMessage(HttpStatusCode.NotFound)
                    : new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(JsonConvert.SerializeObject(answer), Encoding.UTF8, "application/json") };
            }
        }

        private class PageOpener : IHandle<OpenPageEvent>
        {
            public OpenPageEvent Opened;

            public void Handle(OpenPageEvent message) => Opened = message;
        }

        private static async Task Until(Func<bool> done)
        {
            for (var i = 0; i < 200 && !done(); i++) await Task.Delay(10);
            Assert.True(done());
        }

        private static (RunProgramsListViewModel, EventAggregator) Screen()
        {
            CommunicatorRepository.ServiceUrl = "http://127.0.0.1:5000/";
            var server = new CommunicatorServer();
            server.RunPrograms.Add(new RunProgramDTO { ID = 1, CompanyID = 7, Name = "CRM lookup", ProgramType = (int)ProgramType.WebRequest, ScopeType = (int)ScopeType.SelectedLocations, WebRequestMethodType = (int)WebRequestMethodType.Post });
            server.RunPrograms.Add(new RunProgramDTO { ID = 2, CompanyID = 7, Name = "Notepad", ProgramType = (int)ProgramType.RunProgram });
            server.RunPrograms.Add(new RunProgramDTO { ID = 3, CompanyID = 8, Name = "Other company" });
            var events = new EventAggregator();
            var screen = new RunProgramsListViewModel(events) { repository = new CommunicatorRepository("eva", "secret", server) };
            return (screen, events);
        }

        [Fact]
        public async Task A_company_change_lists_that_companys_run_programs_for_the_signed_in_employee()
        {
            var (screen, _) = Screen();

            screen.Handle(new CompanyChangedEvent(7));

            await Until(() => screen.RunPrograms.Count == 2 && !screen.ShowBusyIndicator);
            Assert.Equal(new[] { "CRM lookup", "Notepad" }, screen.RunPrograms.Select(r => r.Name));
            var lookup = screen.RunPrograms[0];
            Assert.Equal(ProgramType.WebRequest, lookup.Choice);
            Assert.Equal(ScopeType.SelectedLocations, lookup.ScopeType);
            Assert.Equal(WebRequestMethodType.Post, lookup.WebRequestMethodType);
            Assert.Null(lookup.PhoneStatusType);
        }

        [Fact]
        public async Task A_new_run_program_opens_the_details_as_a_private_rule_of_the_company_and_employee()
        {
            var (screen, events) = Screen();
            var opener = new PageOpener();
            events.Subscribe(opener);
            screen.Handle(new CompanyChangedEvent(7));
            await Until(() => screen.RunPrograms.Count == 2);

            screen.Handle(new NewEvent());

            await Until(() => opener.Opened != null);
            Assert.Equal(typeof(RunProgramDetailsViewModel), opener.Opened.ViewModelType);
            var opened = Assert.IsType<Tuple<RunProgramModel, ICommunicatorRepository>>(opener.Opened.Selected);
            Assert.Equal(0, opened.Item1.DTO.ID);
            Assert.Equal(ScopeType.Private, opened.Item1.ScopeType);
            Assert.Equal(7, opened.Item1.DTO.CompanyID);
            Assert.Equal(5, opened.Item1.DTO.EmployeeID);
            Assert.Same(screen.repository, opened.Item2);
        }

        [Fact]
        public async Task Saving_a_rule_sends_it_with_its_tombstoned_links_to_the_service()
        {
            using var standIn = new StandIn();
            CommunicatorRepository.ServiceUrl = standIn.Configuration["CommunicatorUrl"];
            using var repository = new CommunicatorRepository("eva", "secret");
            var rule = new RunProgramDTO { ID = 4, CompanyID = 7, Name = "Dial", Uri = "http://127.0.0.1/?n=<%CallerNumber%>" };
            rule.Locations.Add(new RunProgramLocationDTO { RunProgramID = 4, LocationID = 9, Tombstone = new DateTime(2024, 1, 2) });

            await repository.SaveDTO(rule);

            var sent = JsonConvert.DeserializeObject<RunProgramDTO>(Assert.Single(standIn.Stored("/communicator/api/CommunicatorDataService/v1/RunPrograms")).ToJsonString());
            Assert.Equal("http://127.0.0.1/?n=<%CallerNumber%>", sent.Uri);
            Assert.Equal(new DateTime(2024, 1, 2), Assert.Single(sent.Locations).Tombstone);
        }
    }
}
