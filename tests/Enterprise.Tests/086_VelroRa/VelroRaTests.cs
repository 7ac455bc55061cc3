/*
 * Runs the VelroRa customer list and whitelabel reseller detail screens end to end. Real API
 * clients on HttpClient call StandIn, which is seeded with anonymous objects under the API path
 * and reports what it stored. VelroRaShownErrors captures every error list a screen shows. xUnit
 * makes a new class instance per test, so each test gets its own StandIn, disposed in Dispose, and
 * seeds never carry over. Assertions look at the rows or record the screen keeps, their
 * ObjectState, what was stored, and the errors shown.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients.VelroRaAPI;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using Enterprise.Tests.ServicesStandIn;
using VelroRa.Configurations;
using VelroRa.Services;
using VelroRa.ViewModels;
using WpfControls.Layout;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;
using Xunit;
using Error = WPFDialogs.Presentation.Error;

namespace Enterprise.Tests.VelroRa
{
    /// <summary>Records the error lists the screens show.</summary>
    internal class VelroRaShownErrors : IDialogHandler
    {
        /// <summary>
        /// Each call to the ErrorDTO-list overload appends its list. Tests read both how many
        /// dialogs appeared and the codes inside them.
        /// </summary>
        public List<List<ErrorDTO>> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            Shown.Add(errors);
            // No dialog answer is modelled, so null is returned.
            return null;
        }

        /// <summary>
        /// Every other dialog member throws, so a screen reaching an unexpected dialog fails the
        /// test instead of passing silently.
        /// </summary>
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<Error>> errors, string title = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, Error error, string title = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null) => throw new NotSupportedException();
    }

    public class VelroRaTests : IDisposable
    {
        /// <summary>
        /// The base route used for both seeding and Stored. It must match the routes the clients
        /// build from standIn.Configuration.
        /// </summary>
        private const string Path = "/office/integrations/velrora/v1";
        private readonly StandIn standIn = new StandIn();
        private readonly VelroRaShownErrors errors = new VelroRaShownErrors();
        /// <summary>
        /// Uses the real VelroRaMappingConfiguration profile, so the mapping between API and screen
        /// models is under test too.
        /// </summary>
        private readonly IMapper mapper = new MapperConfiguration(c => c.AddProfile<VelroRaMappingConfiguration>()).CreateMapper();

        public void Dispose() => standIn.Dispose();

        /// <summary>
        /// Builds the list screen with a fresh EventAggregator and CompanyId 42, the company the
        /// seeded customers are compared against.
        /// </summary>
        private CustomerListViewModel CustomerList() =>
            new CustomerListViewModel(standIn.Configuration, new EventAggregator(),
                new CustomerService(new CustomerClient(new HttpClient(), standIn.Configuration), mapper), errors, null, null)
            { CompanyId = 42 };

        [Fact]
        public async Task Loading_customers_shows_the_companys_customer_clean()
        {
            // Two customers of operator 1 are seeded. Only the companyId 42 one must show, as
            // Unchanged, with no error dialog.
            standIn.Seed(Path + "/customers/1", new { companyId = 42, wlOperatorId = 1, name = "Acme" }, new { companyId = 43, wlOperatorId = 1, name = "Other" });
            var screen = CustomerList();

            await screen.LoadData();

            var row = Assert.Single(screen.Customers);
            Assert.Equal((42, "Acme", ObjectState.Unchanged), (row.CompanyId, row.Name, row.ObjectState));
            Assert.Empty(errors.Shown);
        }

        /// <remarks>The silent branch for error code 7 (customer not found) needs a reply the stand-in
        /// doesn't give: it answers an unknown customer with a 404 error.</remarks>
        [Fact]
        public async Task A_failed_customer_load_is_shown_and_leaves_the_list_empty()
        {
            // Only company 43 is seeded, so company 42's customer is not found and the reply is a
            // 404. The list stays empty, and one dialog shows one error with code 404.
            standIn.Seed(Path + "/customers/1", new { companyId = 43, wlOperatorId = 1, name = "Other" });
            var screen = CustomerList();

            await screen.LoadData();

            Assert.Empty(screen.Customers);
            Assert.Equal(404, Assert.Single(Assert.Single(errors.Shown)).ErrorCode);
        }

        /// <remarks>The "no reseller yet" branch (NOTFOUND starts a new record) needs a reply the
        /// stand-in doesn't give; the loaded reseller is edited and saved instead.</remarks>
        [Fact]
        public async Task An_edited_whitelabel_reseller_is_saved_to_the_service()
        {
            // After loading, the reseller is Unchanged and the buttons are enabled.
            var screen = await ResellerDetail();
            Assert.Equal((ObjectState.Unchanged, true), (screen.WhitelabelReseller.ObjectState, screen.ButtonsEnabled));

            screen.WhitelabelReseller.Name = "New name";
            // Saving must store exactly one reseller with the new name and reset the screen's
            // record to Unchanged.
            Assert.True(await screen.SaveData());

            Assert.Equal("New name", (string)Assert.Single(standIn.Stored(Path + "/whitelabelresellers"))["name"]);
            Assert.Equal(("New name", ObjectState.Unchanged), (screen.WhitelabelReseller.Name, screen.WhitelabelReseller.ObjectState));
            Assert.Empty(errors.Shown);
        }

        [Fact]
        public async Task A_deleted_whitelabel_reseller_leaves_a_new_record_to_fill_in()
        {
            var screen = await ResellerDetail();

            // Marking the record Deleted and saving removes it from the store. The screen then
            // holds a new Added record for WLOperatorId 1, with buttons disabled until it is
            // filled in.
            screen.WhitelabelReseller.ObjectState = ObjectState.Deleted;
            Assert.True(await screen.SaveData());

            Assert.Empty(standIn.Stored(Path + "/whitelabelresellers"));
            Assert.Equal((ObjectState.Added, 1, false), (screen.WhitelabelReseller.ObjectState, screen.WhitelabelReseller.WLOperatorId, screen.ButtonsEnabled));
            Assert.Empty(errors.Shown);
        }

        /// <summary>
        /// Seeds one reseller of operator 1 and loads it. One HttpClient is shared by all three
        /// clients; the integration and phone connector parts are real, but no test asserts on
        /// them.
        /// </summary>
        private async Task<WhitelabelResellerDetailViewModel> ResellerDetail()
        {
            standIn.Seed(Path + "/whitelabelresellers", new { wlOperatorId = 1, resellerId = "r-1", name = "Old name" });
            var http = new HttpClient();
            var screen = new WhitelabelResellerDetailViewModel(standIn.Configuration, new EventAggregator(),
                new WhitelabelResellerService(new WhitelabelResellerClient(http, standIn.Configuration), mapper), errors,
                new IntegrationClient(http, standIn.Configuration),
                new PhoneConnectorService(new PhoneConnectorClient(http, standIn.Configuration), mapper));
            // LoadData is awaited so that every test starts from the loaded, Unchanged record.
            await screen.LoadData();
            return screen;
        }
    }
}
