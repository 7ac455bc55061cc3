using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Authentication;
using Autofac;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using CompanyService.Contracts.DTOs;
using CompanyWPF.Configuration;
using CompanyWPF.Interfaces.Repositories;
using CompanyWPF.Repositories;
using CompanyWPF.Services;
using CompanyWPF.ViewModels;
using EconomicWPF.Configuration;
using Microsoft.Extensions.Configuration;
using WpfControls.Layout;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;
using Xunit;

namespace Enterprise.Tests.CompanyContacts
{
    public class ContactPersonListTests
    {
        private const string Gateway = "http://127.0.0.1:5000";

        /// <summary>
        /// The company service in memory: keeps contact persons per id and answers the routes the
        /// repository calls.
        /// </summary>
        private class CompanyServer : HttpMessageHandler
        {
            public readonly List<string> Calls = new List<string>();
            public readonly Dictionary<int, ContactPersonDTO> Rows = new Dictionary<int, ContactPersonDTO>();
            public ResponseDTO FailWith;
            private int nextId = 100;

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var path = request.RequestUri.AbsolutePath;
                Calls.Add(request.Method + " " + path);
                var body = request.Content == null ? null : await request.Content.ReadAsStringAsync();
                var parts = path.Split('/');
                object answer;
                if (FailWith != null)
                    answer = FailWith;
                else if (path.StartsWith("/Companies/v1/Lookups/CVR/"))
                    answer = new ResponseDTO<CVRLookupDTO>(new CVRLookupDTO { Name = "Hansen ApS", CVRNumber = int.Parse(parts.Last()), City = "Aarhus" });
                else if (request.Method == HttpMethod.Get)
                    answer = new ResponseDTO<List<ContactPersonDTO>>(Rows.Values.Where(x => x.CompanyId == int.Parse(parts.Last())).ToList());
                else if (request.Method == HttpMethod.Delete)
                    answer = new ResponseDTO(Rows.Remove(int.Parse(parts.Last())));
                else
                {
                    var sent = JsonSerializer.Deserialize<List<ContactPersonDTO>>(body);
                    foreach (var row in sent)
                    {
                        if (request.Method == HttpMethod.Post) row.Id = nextId++;
                        Rows[row.Id] = row;
                    }
                    answer = new ResponseDTO<List<ContactPersonDTO>>(sent);
                }
                return new HttpResponseMessage(HttpStatusCode.OK)
                {
                    Content = new StringContent(JsonSerializer.Serialize(answer, answer.GetType()), Encoding.UTF8, "application/json")
                };
            }
        }

        private class Tokens : ITokenManager
        {
            public HashSet<int> Allowed = new HashSet<int> { 10417, 10418 };
            public List<int> AuthTokenFunctions { get; set; }
            public bool ValidateEmployeeAccessToFunction(int function) => Allowed.Contains(function);
            public void GetStoredToken() { }
            public void ClearTokens() { }
            public Task<bool> RefreshLogin(string applicationName = null, string applicationVersion = null) => Task.FromResult(true);
            public Task<bool> Login(string username, string password) => Task.FromResult(true);
            public void UpdateTokens(string authToken, string refreshToken) { }
            public bool IsAuthTokenTokenValid() => true;
            public bool HasIdentityToken() => true;
            public string GetAccessToken() => "";
            public string GetRefreshToken() => "";
            public string GetUsername() => "tester";
            public int GetEmployeeCompanyId() => 1;
            public int GetEmployeeId() => 1;
            public int GetEmployeeWLOperatorId() => 1;
            public Task UpdateUserClaims(string audience = null) => Task.CompletedTask;
        }

        private class Dialogs : IDialogHandler
        {
            public Dictionary<string, List<WPFDialogs.Presentation.Error>> Shown;
            public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<WPFDialogs.Presentation.Error>> errors, string title = null)
            {
                Shown = errors;
                return null;
            }
            public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => null;
            public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => null;
            public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => null;
            public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => null;
            public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => null;
            public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => null;
            public DialogResult<ErrorsResult> ShowErrors(string message, WPFDialogs.Presentation.Error error, string title = null) => null;
            public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null) => null;
            public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null) => null;
        }

        private readonly CompanyServer server = new CompanyServer();
        private readonly Tokens tokens = new Tokens();
        private readonly Dialogs dialogs = new Dialogs();
        private readonly IConfiguration configuration = new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string> { ["ipofficeGatewayUrl"] = Gateway })
            .Build();

        private static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<CompanyMapperConfiguration>()).CreateMapper();

        private CompanyContactPersonListViewModel NewScreen(int companyId = 7)
        {
            var repository = new ContactPersonRepository(new HttpClient(server), configuration);
            var service = new ContactPersonService(repository, Mapper());
            return new CompanyContactPersonListViewModel(configuration, new EventAggregator(), service, dialogs, tokens) { CompanyId = companyId };
        }

        private void Stored(int id, string name, int companyId = 7) =>
            server.Rows[id] = new ContactPersonDTO { Id = id, CompanyId = companyId, Name = name };

        [Fact]
        public async Task Loading_shows_the_company_contact_persons_as_unchanged_rows()
        {
            Stored(1, "Anna");
            Stored(2, "Bo", companyId: 8);
            var screen = NewScreen();

            await screen.LoadData();

            Assert.Equal(new[] { "GET /Companies/v1/ContactPersons/7" }, server.Calls);
            var row = Assert.Single(screen.ContactPersons);
            Assert.Equal("Anna", row.Name);
            Assert.Equal(ObjectState.Unchanged, row.ObjectState);
            Assert.False(screen.ShowBusyIndicator);
        }

        [Fact]
        public async Task Saving_creates_new_rows_updates_edited_ones_and_deletes_marked_ones()
        {
            Stored(1, "Anna");
            Stored(2, "Bo");
            Stored(3, "Carl");
            var screen = NewScreen();
            await screen.LoadData();
            screen.ContactPersons.Single(x => x.Name == "Anna").Email = "anna@example.com";
            screen.ContactPersons.Single(x => x.Name == "Bo").ObjectState = ObjectState.Deleted;
            screen.HandleNewEvent();
            screen.ContactPersons.Single(x => x.Id == 0).Name = "Dora";
            server.Calls.Clear();

            Assert.True(await screen.SaveData());

            Assert.Equal(new[]
            {
                "POST /Companies/v1/ContactPersons/7",
                "PUT /Companies/v1/ContactPersons/7",
                "DELETE /Companies/v1/ContactPersons/7/2"
            }, server.Calls);
            Assert.Equal("anna@example.com", server.Rows[1].Email);
            Assert.Equal(7, server.Rows[100].CompanyId);
            Assert.False(server.Rows.ContainsKey(2));
            Assert.Equal(new[] { "Anna", "Carl", "Dora" }, screen.ContactPersons.Select(x => x.Name).OrderBy(x => x));
            Assert.Equal(100, screen.ContactPersons.Single(x => x.Name == "Dora").Id);
            Assert.All(screen.ContactPersons, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
        }

        [Fact]
        public async Task A_failed_delete_is_shown_under_the_row_name_and_the_row_stays_marked()
        {
            Stored(2, "Bo");
            var screen = NewScreen();
            await screen.LoadData();
            var bo = screen.ContactPersons.Single();
            bo.ObjectState = ObjectState.Deleted;
            server.Rows.Clear();

            await screen.SaveData();

            Assert.True(dialogs.Shown.ContainsKey("Bo"));
            Assert.Same(bo, Assert.Single(screen.ContactPersons));
            Assert.Equal(ObjectState.Deleted, bo.ObjectState);
        }

        [Fact]
        public async Task A_failed_load_shows_the_error_by_its_code_name_and_keeps_the_rows()
        {
            Stored(1, "Anna");
            var screen = NewScreen();
            await screen.LoadData();
            server.FailWith = new ResponseDTO(new ErrorDTO(30, "not in this whitelabel"));

            await screen.LoadData();

            var error = Assert.Single(dialogs.Shown["Contact Persons"]);
            Assert.Equal("COMPANY_NOT_IN_WL", error.Code);
            Assert.Equal("not in this whitelabel", error.Message);
            Assert.Single(screen.ContactPersons);
        }

        [Fact]
        public async Task Without_the_rights_nothing_is_loaded_or_saved()
        {
            Stored(1, "Anna");
            tokens.Allowed.Clear();
            var screen = NewScreen();
            screen.HandleNewEvent();

            await screen.LoadData();
            Assert.False(await screen.SaveData());

            Assert.Empty(server.Calls);
            Assert.Equal(ObjectState.New, Assert.Single(screen.ContactPersons).ObjectState);
        }

        [Fact]
        public async Task A_CVR_lookup_asks_the_registry_route_for_the_number()
        {
            var lookup = new CompanyLookupRepository(new HttpClient(server), configuration);

            var response = await lookup.SearchCVR("12345678");

            Assert.Equal(new[] { "GET /Companies/v1/Lookups/CVR/12345678" }, server.Calls);
            Assert.True(response.Success);
            Assert.Equal("Hansen ApS", response.Data.Name);
            Assert.Equal(12345678, response.Data.CVRNumber);
        }

        [Fact]
        public void The_module_registers_everything_the_screen_and_the_lookup_need()
        {
            var builder = new ContainerBuilder();
            builder.RegisterInstance(configuration).As<IConfiguration>();
            builder.RegisterInstance(new HttpClient(server));
            builder.RegisterInstance(Mapper()).As<IMapper>();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>();
            builder.RegisterInstance(dialogs).As<IDialogHandler>();
            builder.RegisterInstance(tokens).As<ITokenManager>();
            new CompanyConfiguration().RegisterIoC(builder);

            using (var container = builder.Build())
            {
                Assert.NotNull(container.Resolve<CompanyContactPersonListViewModel>());
                Assert.IsType<CompanyLookupRepository>(container.Resolve<ICompanyLookupRepository>());
            }
        }
    }
}
