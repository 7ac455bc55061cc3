using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using ApiClients.CompanyServiceAPI;
using ApiClients.EconomicAPI;
using Autofac;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using CompanyService.Contracts.DTOs;
using Economic.ThirdPartyModels.Models;
using Economics.Contracts.DTOs;
using EconomicWPF.Configuration;
using EconomicWPF.Layout;
using EconomicWPF.Repositories;
using EconomicWPF.Services;
using EconomicWPF.ViewModels;
using Enterprise.Tests.ServicesStandIn;
using Microsoft.Extensions.Configuration;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;
using Xunit;

namespace Enterprise.Tests.Economic
{
    public class EconomicListTests : IDisposable
    {
        /// <summary>
        /// A company service that has no details for the company: the stand-in answers a read of
        /// unknown details with an empty list, not with the failed reply the screen checks for.
        /// </summary>
        private class NoCompanyDetails : ICompanyClient
        {
            /// <summary>
            /// A ResponseDTO built from an ErrorDTO with code 500 is the failed reply the invoice
            /// screen reacts to.
            /// </summary>
            public Task<ResponseDTO<CompanyDetailDTO>> GetCompanyDetails(int companyId) =>
                Task.FromResult(new ResponseDTO<CompanyDetailDTO>(new ErrorDTO(500, "Down")));

            /// <summary>
            /// The other members throw, so any call to them would fail the test visibly.
            /// </summary>
            public Task<ResponseDTO<List<CompanySimpleDTO>>> GetCompanies(int wlOperatorId, bool activeOnly) => throw new NotSupportedException();
            public Task<List<CompanyLocationSimpleDTO>> GetLocationsSimple(int company) => throw new NotSupportedException();
            public Task<List<CompanyLocationNumberDTO>> GetLocationNumbersByCompany(int company) => throw new NotSupportedException();
        }

        private class Dialogs : IDialogHandler
        {
            /// <summary>
            /// Shown and ShownMessage keep only the last errors passed to their two overloads.
            /// Every method returns null, so the screens receive no dialog result.
            /// </summary>
            public Dictionary<string, List<WPFDialogs.Presentation.Error>> Shown;
            public string ShownMessage;
            public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<WPFDialogs.Presentation.Error>> errors, string title = null) { Shown = errors; return null; }
            public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null) { ShownMessage = message; return null; }
            public DialogResult<ErrorsResult> ShowErrors(string message, WPFDialogs.Presentation.Error error, string title = null) => null;
            public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null) => null;
            public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => null;
            public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => null;
            public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => null;
            public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => null;
            public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => null;
            public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => null;
        }

        /// <summary>A gateway in front of the service that answers every request with a failed status and no body.</summary>
        private class FailedGateway : HttpMessageHandler
        {
            /// <summary>
            /// BadGateway is status 502, which the loading error is expected to carry as the code
            /// "502". The body is empty, so there is nothing to read.
            /// </summary>
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
                Task.FromResult(new HttpResponseMessage(HttpStatusCode.BadGateway) { Content = new StringContent("") });
        }

        private const string ProductsPath = "/economic/api/Product/ProductsCompared/wl/3";

        private readonly StandIn standIn = new StandIn(new Dictionary<string, string> { ["WLoperatorID"] = "3" });
        private readonly StringWriter requests = new StringWriter();
        private readonly Dialogs dialogs = new Dialogs();
        private readonly IMapper mapper = new MapperConfiguration(c => c.AddProfile<EconomicMapperConfiguration>()).CreateMapper();

        public EconomicListTests()
        {
            // Synchronized, because the host may log from a thread other than the test's.
            standIn.Host.Log = TextWriter.Synchronized(requests);
        }

        public void Dispose() => standIn.Dispose();

        private EconomicProductListViewModel ProductScreen(HttpMessageHandler handler = null)
        {
            var service = new ProductService(new ProductRepository(handler == null ? new HttpClient() : new HttpClient(handler), standIn.Configuration), mapper);
            return new EconomicProductListViewModel(standIn.Configuration, new EventAggregator(), service, dialogs);
        }

        private EconomicInvoiceListViewModel InvoiceScreen(ICompanyClient companyClient = null)
        {
            var http = new HttpClient();
            // CompanyId 7 matches the company details the invoice test seeds.
            return new EconomicInvoiceListViewModel(standIn.Configuration, new EventAggregator(),
                new EconomicInvoiceClient(http, standIn.Configuration), new EconomicCustomerClient(http, standIn.Configuration),
                companyClient ?? new CompanyClient(http, standIn.Configuration), mapper, dialogs) { CompanyId = 7 };
        }

        [Fact]
        public async Task Loading_products_lists_every_product_of_the_operator_as_unchanged_rows()
        {
            standIn.Seed(ProductsPath, new { id = 1, name = "Mobile", productGroupId = 2, price = 99.5m, productGroup = new { id = 2, name = "Telephony" } });
            // A product under operator 4 is seeded so the test shows that only operator 3's path
            // is read.
            standIn.Seed("/economic/api/Product/ProductsCompared/wl/4", new { id = 5, name = "Other operator's" });
            var screen = ProductScreen();

            await screen.LoadData();

            var row = Assert.Single(screen.Products);
            // Name, price and group name come from the product and its nested group. A freshly
            // loaded row is expected to be Unchanged.
            Assert.Equal(("Mobile", 99.5m, "Telephony", ObjectState.Unchanged), (row.Name, row.Price, row.ProductGroupName, row.ObjectState));
            Assert.False(screen.ShowBusyIndicator);
        }

        [Fact]
        public async Task A_failed_status_without_a_body_shows_the_loading_error()
        {
            var screen = ProductScreen(new FailedGateway());

            await screen.LoadData();

            // The load failure is reported under the key "Loading", with the status code as text.
            Assert.Equal("502", Assert.Single(dialogs.Shown["Loading"]).Code);
            Assert.Empty(screen.Products);
        }

        [Fact]
        public async Task The_product_group_filter_keeps_the_chosen_groups_and_no_filter_shows_all()
        {
            standIn.Seed(ProductsPath, new { id = 1, productGroupId = 1 }, new { id = 2, productGroupId = 2 }, new { id = 3, productGroupId = 3 });
            var screen = ProductScreen();
            await screen.LoadData();

            // Group ids are given as strings. The "Other" key must not bring product 2 back, so
            // only groups 1 and 3 remain.
            screen.Filters = new Dictionary<string, List<string>> { ["Product Group"] = new List<string> { "1", "3" }, ["Other"] = new List<string> { "2" } };
            screen.FilterData();
            Assert.Equal(new[] { 1, 3 }, screen.Products.Select(x => x.Id));

            // An empty filter brings back all three products, so filtering starts from the full
            // loaded set, not the last result.
            screen.Filters = new Dictionary<string, List<string>>();
            screen.FilterData();
            Assert.Equal(3, screen.Products.Count);
        }

        [Fact]
        public async Task Loading_invoices_lists_the_booked_invoices_of_the_company_account()
        {
            // Company 7's details give account number 4711, the path segment the invoices are read
            // from. The 4712 invoices must not appear.
            standIn.Seed("/office/Companies/v1/Companies/Details", new { id = 7, accountNumber = 4711 });
            standIn.Seed("/economic/api/Invoices/3/4711/invoice",
                new { bookedInvoiceNumber = 1042, draftInvoiceNumber = 5, netAmount = 100m },
                new { bookedInvoiceNumber = 1043, netAmount = 250m });
            standIn.Seed("/economic/api/Invoices/3/4712/invoice", new { bookedInvoiceNumber = 2001, netAmount = 1m });
            var screen = InvoiceScreen();

            await screen.LoadData();

            // InvoiceNumber comes from the booked invoice number, not the draft number.
            Assert.Equal(new[] { 1042, 1043 }, screen.Invoices.Select(x => x.InvoiceNumber));
            Assert.Equal("Total: 2", screen.RowCountText);

            screen.SelectedInvoices = screen.Invoices.Take(1).ToList();
            // SetRowCountText is called after the selection changes. With one of two rows selected
            // the text becomes "Total: 1/2".
            screen.SetRowCountText();
            Assert.Equal("Total: 1/2", screen.RowCountText);
        }

        [Fact]
        public async Task Without_company_details_no_invoices_are_asked_for()
        {
            var screen = InvoiceScreen(new NoCompanyDetails());

            await screen.LoadData();

            // Nothing under /economic/ in the request log means no invoice or customer request was
            // sent.
            Assert.DoesNotContain("/economic/", requests.ToString());
            // The failure goes through the message overload, titled by its message "Load
            // Invoices".
            Assert.Equal("Load Invoices", dialogs.ShownMessage);
            Assert.Empty(screen.Invoices);
        }

        [Fact]
        public void The_configuration_registers_both_screens()
        {
            // The module's own registrations come first. The lines after it add the host services
            // the screens need.
            var builder = new ContainerBuilder();
            new EconomicConfiguration().RegisterIoC(builder);
            builder.RegisterInstance(standIn.Configuration);
            builder.RegisterInstance(new HttpClient());
            builder.RegisterInstance(mapper);
            builder.RegisterInstance<IDialogHandler>(dialogs);
            builder.RegisterType<EventAggregator>().As<IEventAggregator>();
            builder.RegisterType<EconomicInvoiceClient>().As<IEconomicInvoiceClient>();
            builder.RegisterType<EconomicCustomerClient>().As<IEconomicCustomerClient>();
            builder.RegisterType<CompanyClient>().As<ICompanyClient>();

            // Disposing the container also disposes what it built.
            using (var container = builder.Build())
            {
                Assert.NotNull(container.Resolve<EconomicProductListViewModel>());
                Assert.NotNull(container.Resolve<EconomicInvoiceListViewModel>());
            }
        }
    }
}
