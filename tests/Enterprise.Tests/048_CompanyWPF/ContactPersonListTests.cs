/*
 * Tests the company contact-person list screen end to end. Rows are seeded into StandIn under a
 * per-company path, and the screen runs on the real repository, service and
 * CompanyMapperConfiguration mapper, all pointed at StandIn's configuration. Each test loads,
 * edits and saves through the view model, then compares what the host kept with what the screen
 * shows. The local token class answers access checks from a mutable set, and the local dialog
 * class records the error dictionary it receives so failures can be asserted by key. A last test
 * builds an Autofac container the way the shell would.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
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
using Enterprise.Tests.ServicesStandIn;
using Microsoft.Extensions.Configuration;
using WpfControls.Layout;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;
using Xunit;

namespace Enterprise.Tests.CompanyContacts
{
    public class ContactPersonListTests : IDisposable
    {
        /// <summary>
        /// Base route of the contact persons: seeds and reads go under Path/companyId, while Kept
        /// reads every row under the base.
        /// </summary>
        private const string Path = "/office/Companies/v1/ContactPersons";

        /// <summary>
        /// Answers every token question with a fixed value. Only ValidateEmployeeAccessToFunction
        /// varies: it returns true just for the ids in Allowed, so clearing the set makes every
        /// access check fail.
        /// </summary>
        private class Tokens : ITokenManager
        {
            /// <summary>
            /// Public and mutable so a test can revoke rights. xUnit builds a new test class
            /// instance for each test, so a cleared set does not carry over to the next test.
            /// </summary>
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
            /// <summary>
            /// Stays null until the dictionary overload of ShowErrors runs. The other overloads
            /// record nothing, so asserts on Shown depend on the screen reporting through that
            /// overload.
            /// </summary>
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

        private readonly StandIn standIn = new StandIn();
        private readonly Tokens tokens = new Tokens();
        private readonly Dialogs dialogs = new Dialogs();

        /// <summary>
        /// xUnit calls Dispose after each test, which releases the StandIn host this instance
        /// created.
        /// </summary>
        public void Dispose() => standIn.Dispose();

        /// <summary>
        /// Builds a fresh mapper from CompanyMapperConfiguration on every call, so each screen and
        /// the container test get their own.
        /// </summary>
        private static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<CompanyMapperConfiguration>()).CreateMapper();

        /// <summary>
        /// The default company 7 matches Stored's default, so a screen sees exactly the rows that
        /// were seeded without a companyId.
        /// </summary>
        private CompanyContactPersonListViewModel NewScreen(int companyId = 7)
        {
            var repository = new ContactPersonRepository(new HttpClient(), standIn.Configuration);
            var service = new ContactPersonService(repository, Mapper());
            return new CompanyContactPersonListViewModel(standIn.Configuration, new EventAggregator(), service, dialogs, tokens) { CompanyId = companyId };
        }

        /// <summary>
        /// Seeds one row with camel-case keys under Path/companyId. A row for another company lands
        /// under another path and never reaches a company-7 screen.
        /// </summary>
        private void Stored(int id, string name, int companyId = 7) =>
            standIn.Seed($"{Path}/{companyId}", new { id, companyId, name });

        /// <summary>What the stand-in keeps, by name (the screen sends the names as declared).</summary>
        private Dictionary<string, JsonObject> Kept() =>
            standIn.Stored(Path).ToDictionary(x => (string)(x["name"] ?? x["Name"]));

        [Fact]
        public async Task Loading_shows_the_company_contact_persons_as_unchanged_rows()
        {
            Stored(1, "Anna");
            // This company-8 row shows that loading reads only the screen's own company.
            Stored(2, "Bo", companyId: 8);
            var screen = NewScreen();

            await screen.LoadData();

            // Assert.Single fails if the company-8 row was loaded as well.
            var row = Assert.Single(screen.ContactPersons);
            Assert.Equal("Anna", row.Name);
            Assert.Equal(ObjectState.Unchanged, row.ObjectState);
            // The busy flag must be cleared once loading has finished.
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
            // One edit, one deletion mark and one new row, so a single save has to send an update,
            // a delete and a create.
            screen.ContactPersons.Single(x => x.Name == "Anna").Email = "anna@example.com";
            screen.ContactPersons.Single(x => x.Name == "Bo").ObjectState = ObjectState.Deleted;
            // HandleNewEvent adds a row with Id 0, and the next line finds that row by its id in
            // order to name it.
            screen.HandleNewEvent();
            screen.ContactPersons.Single(x => x.Id == 0).Name = "Dora";

            Assert.True(await screen.SaveData());

            // Rows the screen sent keep their declared casing (Email, CompanyId, Id), unlike the
            // camel-case seeds, which is why the asserts below index PascalCase keys.
            var kept = Kept();
            Assert.Equal(new[] { "Anna", "Carl", "Dora" }, kept.Keys.OrderBy(x => x));
            Assert.Equal("anna@example.com", (string)kept["Anna"]["Email"]);
            // The new row carries the screen's CompanyId, 7, although the test never set it on the
            // row.
            Assert.Equal(7, (int)kept["Dora"]["CompanyId"]);
            Assert.Equal(new[] { "Anna", "Carl", "Dora" }, screen.ContactPersons.Select(x => x.Name).OrderBy(x => x));
            // The screen's new row must show the id the host assigned to it, not 0.
            Assert.Equal(int.Parse(kept["Dora"]["Id"].ToJsonString()), screen.ContactPersons.Single(x => x.Name == "Dora").Id);
            Assert.NotEqual(0, screen.ContactPersons.Single(x => x.Name == "Dora").Id);
            // After a successful save every remaining row is Unchanged and the deleted row has
            // left the list.
            Assert.All(screen.ContactPersons, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
        }

        [Fact]
        public async Task A_failed_delete_is_shown_under_the_row_name_and_the_row_stays_marked()
        {
            Stored(2, "Bo");
            var screen = NewScreen();
            await screen.LoadData();
            var bo = screen.ContactPersons.Single();
            // The row is only marked here; removing it is left to SaveData.
            bo.ObjectState = ObjectState.Deleted;
            // Someone else removed it meanwhile: the service no longer knows the id.
            await new ContactPersonRepository(new HttpClient(), standIn.Configuration).DeleteContactPerson(7, 2);

            // The return value is not asserted here; the test checks the dialog key and the row
            // that remains.
            await screen.SaveData();

            // A failed delete is keyed by the row's name. Shown would still be null here if no
            // error had been shown.
            Assert.True(dialogs.Shown.ContainsKey("Bo"));
            Assert.Same(bo, Assert.Single(screen.ContactPersons));
            Assert.Equal(ObjectState.Deleted, bo.ObjectState);
        }

        [Fact]
        public async Task A_failed_update_keeps_the_edited_row_for_the_next_save()
        {
            Stored(1, "Anna");
            var screen = NewScreen();
            await screen.LoadData();
            var anna = screen.ContactPersons.Single();
            anna.Email = "anna@example.com";
            // Someone else removed it meanwhile: the service no longer knows the id.
            await new ContactPersonRepository(new HttpClient(), standIn.Configuration).DeleteContactPerson(7, 1);

            Assert.False(await screen.SaveData());

            // Update failures go under one fixed key instead of the row name, unlike failed
            // deletes.
            Assert.True(dialogs.Shown.ContainsKey("Update Contact Persons"));
            Assert.Same(anna, Assert.Single(screen.ContactPersons));
            // The row stays Modified, so the next SaveData sends the update again.
            Assert.Equal(ObjectState.Modified, anna.ObjectState);
        }

        [Fact]
        public async Task Without_the_rights_nothing_is_loaded_or_saved()
        {
            Stored(1, "Anna");
            // With Allowed empty, every access check this screen makes fails.
            tokens.Allowed.Clear();
            var screen = NewScreen();
            // A new row can still be added without rights, and it stays Added because the save is
            // refused.
            screen.HandleNewEvent();

            await screen.LoadData();
            Assert.False(await screen.SaveData());

            // The host still holds only its seeded row, so the refused save created nothing.
            Assert.Equal(new[] { "Anna" }, Kept().Keys);
            // The seeded row was not loaded: the only row is the one added before loading, and it
            // is still Added.
            Assert.Equal(ObjectState.Added, Assert.Single(screen.ContactPersons).ObjectState);
        }

        [Fact]
        public async Task A_CVR_lookup_asks_the_registry_route_for_the_number()
        {
            // The registry's record is read by the number in the path, which the stand-in matches to its id.
            standIn.Seed("/office/Companies/v1/Lookups/CVR", new { id = 12345678, cvrNumber = 12345678, name = "Hansen ApS", city = "Aarhus" });
            // The lookup repository is called directly, without any screen.
            var lookup = new CompanyLookupRepository(new HttpClient(), standIn.Configuration);

            var response = await lookup.SearchCVR("12345678");

            Assert.True(response.Success);
            Assert.Equal("Hansen ApS", response.Data.Name);
            // SearchCVR takes the number as text, but the response carries it as an int.
            Assert.Equal(12345678, response.Data.CVRNumber);
        }

        [Fact]
        public void The_module_registers_everything_the_screen_and_the_lookup_need()
        {
            // Only what the shell provides is registered by hand. Everything else must come from
            // CompanyConfiguration.RegisterIoC, or Resolve throws for the missing dependency.
            var builder = new ContainerBuilder();
            builder.RegisterInstance(standIn.Configuration).As<IConfiguration>();
            builder.RegisterInstance(new HttpClient());
            builder.RegisterInstance(Mapper()).As<IMapper>();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>();
            builder.RegisterInstance(dialogs).As<IDialogHandler>();
            builder.RegisterInstance(tokens).As<ITokenManager>();
            new CompanyConfiguration().RegisterIoC(builder);

            using (var container = builder.Build())
            {
                // Resolving the view model builds its whole constructor chain, including the
                // service and repository, on top of the registered instances.
                Assert.NotNull(container.Resolve<CompanyContactPersonListViewModel>());
                Assert.IsType<CompanyLookupRepository>(container.Resolve<ICompanyLookupRepository>());
            }
        }
    }
}
