/*
 * Exercises the reseller screens against a StandIn that answers seeded paths. The first two tests
 * build a ResellerViewModel through UsageSetup.Screen and check what LoadData and
 * ReNormalizeImportLog leave in its grids and in the UsageErrors recorder. The third drives the
 * mobile list's double-click edit through EditMobileDialog. The last builds an Autofac container
 * from the module's own registrations plus what the shell adds. UsageErrors turns shown errors
 * into "key: message" strings so tests can assert on them, and every dialog member no test expects
 * throws NotSupportedException, so an unexpected dialog fails the test at once.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Autofac;
using AutoMapper;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using CommonDTO;
using CompanyService.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using Reseller;
using Reseller.Configurations;
using Reseller.Presentations;
using Reseller.Repositories;
using Reseller.Services;
using Reseller.ViewModels;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;
using Xunit;

namespace Enterprise.Tests.ResellerUsage
{
    public class ResellerViewModelTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test, so every test starts with its own
        /// StandIn with nothing seeded, and Dispose releases it when the test ends.
        /// </summary>
        private readonly StandIn standIn = new StandIn();

        public void Dispose() => standIn.Dispose();

        [Fact]
        public async Task The_grids_of_the_period_are_loaded_and_names_are_flattened()
        {
            // Two logs are seeded but only the first has the period the screen is set to below;
            // the single-row assertion shows that the log of the other period is left out.
            standIn.Seed("/reseller/api/ImportLogs/1", new { id = 4, filename = "a.csv", period = "2024-03-01" }, new { id = 5, filename = "feb.csv", period = "2024-02-01" });
            // The row nests company and product as objects and gives salesPriceSum as a JSON
            // number; the assertions expect them flattened into CompanyName and ProductName and
            // read as the decimal 9.5.
            standIn.Seed("/reseller/api/Aggregated/1", new { id = 1, msisdn = "4512", period = "2024-03-01", company = new { name = "Acme" }, product = new { name = "Data" }, salesPriceSum = 9.5 });
            var screen = UsageSetup.Screen(standIn.Configuration, new UsageErrors());
            screen.Period = new DateTime(2024, 3, 1);

            await screen.LoadData();

            Assert.Equal("a.csv", Assert.Single(screen.ImportLogs).FileName);
            var row = Assert.Single(screen.AggregatedRows);
            Assert.Equal(("Acme", "Data", 9.5m), (row.CompanyName, row.ProductName, row.SalesPriceSum));
        }

        // A successful renormalize answers with a list the stand-in can't make up; an unknown
        // import log gives the failure the screen shows.
        [Fact]
        public async Task A_failed_renormalize_shows_the_error_and_does_not_reload()
        {
            var errors = new UsageErrors();
            var screen = UsageSetup.Screen(standIn.Configuration, errors);
            // This list would fill ImportLogs if the screen reloaded, so the empty grid at the end
            // shows that nothing was reloaded after the failure.
            standIn.Seed("/reseller/api/ImportLogs/1", new { id = 5, filename = "b.csv" });
            // Id 4 is not in the seeded list, which is what makes the renormalize call fail.
            screen.SelectedImportLogs = new List<ImportLog> { new ImportLog { Id = 4 } };

            await screen.ReNormalizeImportLog();

            // UsageErrors joins the dictionary key and each message, so an error reported under
            // the key "Renormalize 4" becomes one line starting with "Renormalize 4: ".
            Assert.StartsWith("Renormalize 4: ", Assert.Single(errors.Shown));
            Assert.Empty(screen.ImportLogs);
        }

        [Fact]
        public void An_edit_confirmed_with_ok_gets_the_new_names_and_no_invoice_company()
        {
            // Null goes to the dependencies the edit path is not expected to touch; Companies
            // holds the only company the dialog can pick.
            var screen = new ResellerMobileListViewModel(new EventAggregator(), standIn.Configuration, new UsageErrors(), null, null, new EditMobileDialog(), null)
            {
                Companies = new() { new CompanySimpleDTO { Id = 7, Name = "acme", DisplayName = "Acme A/S" } }
            };
            var row = new Mobile { CompanyId = 1, CompanyName = "Old" };

            screen.RowDoubleClick(row);

            // The dialog hands back CompanyId 7 and InvoiceCompanyId 0; the test expects the row's
            // name taken from DisplayName rather than Name, and the 0 stored as null.
            Assert.Equal(("Acme A/S", (int?)null), (row.CompanyName, row.InvoiceCompanyId));
        }

        [Fact]
        public void The_module_gives_the_shell_what_it_resolves()
        {
            var builder = new ContainerBuilder();
            // The module registers its own types; the lines after it add only what the shell
            // provides, so resolution fails if the module needs anything else.
            new ResellerConfiguration().RegisterIoC(builder);
            builder.RegisterInstance(standIn.Configuration).As<IConfiguration>();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
            builder.RegisterType<WindowManager>().As<IWindowManager>().SingleInstance();
            builder.RegisterType<UsageErrors>().As<IDialogHandler>();
            builder.RegisterInstance(new HttpClient());
            builder.RegisterInstance(UsageSetup.Mapper());
            using var container = builder.Build();

            // Autofac's Resolve throws when a constructor dependency is missing, so a wiring gap
            // fails on these lines before the null check is reached.
            Assert.NotNull(container.Resolve<ResellerViewModel>());
            Assert.NotNull(container.Resolve<ResellerMobileListViewModel>());
            Assert.NotNull(container.Resolve<IResellerDialog>());
            Assert.NotNull(container.Resolve<IInvoiceService>());
        }
    }

    /// <summary>The edit dialog's user picks company 7 and no invoice company, then OK.</summary>
    internal class EditMobileDialog : IResellerDialog
    {
        /// <summary>
        /// Changes the passed row in place and returns that same object with OK, so the screen sees
        /// the edit on the row it handed in.
        /// </summary>
        public DialogResult<Mobile> EditMobile(Mobile mobile, List<CompanySimpleDTO> companies, List<CashReseller.Contracts.DTOs.ProductDTO> products, string title, Telerik.Windows.Controls.Theme theme)
        {
            mobile.CompanyId = 7;
            mobile.InvoiceCompanyId = 0;
            return new DialogResult<Mobile>(System.Windows.Forms.DialogResult.OK, mobile);
        }

        /// <summary>
        /// The remaining dialogs are not used by these tests; throwing makes any call to them fail
        /// the test.
        /// </summary>
        public DialogResult<Reseller.Models.ImportDialogResult> ShowImportCSV(string title) => throw new NotSupportedException();
        public DialogResult<Reseller.Models.ClearDataDialogResult> ShowClearData(string title) => throw new NotSupportedException();
        public DialogResult ShowMobileHistory(int mobileId, string title) => throw new NotSupportedException();
        public DialogResult ShowImportHistory(int importId, string title) => throw new NotSupportedException();
        public DialogResult<Reseller.Models.InvoiceCompanyDialogResult> ShowInvoiceCompany(DateTime period, string title) => throw new NotSupportedException();
    }

    internal class UsageErrors : IDialogHandler
    {
        /// <summary>
        /// One entry per error message, in the order the dictionary and its lists are enumerated.
        /// </summary>
        public List<string> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<WPFDialogs.Presentation.Error>> errors, string title = null)
        {
            foreach (var row in errors)
            {
                // For example, key "Renormalize 4" with messages x and y adds "Renormalize 4: x"
                // and then "Renormalize 4: y".
                row.Value.ForEach(e => Shown.Add(row.Key + ": " + e.Message));
            }
            // No dialog result is built; the recorder only keeps the text.
            return null;
        }

        /// <summary>
        /// Only the overload taking Presentation.Error lists records; these throw, so a screen that
        /// reports through another overload fails the test.
        /// </summary>
        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, WPFDialogs.Presentation.Error error, string title = null) => throw new NotSupportedException();
    }

    internal static class UsageSetup
    {
        /// <summary>
        /// Builds a real mapper from the reseller profile, so the tests also cover that profile's
        /// mappings.
        /// </summary>
        public static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<ResellerMappingConfiguration>()).CreateMapper();

        /// <summary>
        /// Wires the screen by hand with real services and repositories that share one HttpClient
        /// and one mapper, all reading their addresses from the given configuration; the last
        /// constructor argument is null.
        /// </summary>
        public static ResellerViewModel Screen(IConfiguration configuration, IDialogHandler dialogs)
        {
            var http = new HttpClient();
            var mapper = Mapper();
            return new ResellerViewModel(new EventAggregator(), configuration, dialogs,
                new ImportLogService(new ImportLogRepository(http, configuration), mapper),
                new ImportService(new ImportRepository(http, configuration), mapper),
                new NormalizedService(new NormalizedRepository(http, configuration), mapper),
                new AggregatedService(new AggregatedRepository(http, configuration), mapper),
                null);
        }
    }
}
