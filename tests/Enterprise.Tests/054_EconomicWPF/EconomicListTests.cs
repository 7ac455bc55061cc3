using System;
using System.Collections.Generic;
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
using Microsoft.Extensions.Configuration;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;
using Xunit;

namespace Enterprise.Tests.Economic
{
    public class EconomicListTests
    {
        /// <summary>
        /// The Economic and company services in memory: answers each path from a table and keeps
        /// the calls made.
        /// </summary>
        private class Server : HttpMessageHandler
        {
            public readonly List<string> Calls = new List<string>();
            public readonly Dictionary<string, object> Answers = new Dictionary<string, object>();

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var path = request.RequestUri.PathAndQuery;
                Calls.Add(path);
                var answer = Answers[path];
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK)
                {
                    Content = new StringContent(JsonSerializer.Serialize(answer, answer.GetType()), Encoding.UTF8, "application/json")
                });
            }
        }

        private class Dialogs : IDialogHandler
        {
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

        private const string ProductsPath = "/economic/Product/ProductsCompared/wl/3?productSearch=0";
        private const string DetailsPath = "/Companies/v1/Companies/7/Details";
        private const string InvoicesPath = "/economic/Invoices/3/4711/invoice?invoiceSearch=Booked";

        private readonly Server server = new Server();
        private readonly Dialogs dialogs = new Dialogs();
        private readonly IConfiguration configuration = new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string>
            {
                ["EconomicAPI"] = "http://127.0.0.1:5000/economic/",
                ["jalvanoGatewayUrl"] = "http://127.0.0.1:5000",
                ["WLoperatorID"] = "3"
            })
            .Build();
        private readonly IMapper mapper = new MapperConfiguration(c => c.AddProfile<EconomicMapperConfiguration>()).CreateMapper();

        private EconomicProductListViewModel ProductScreen()
        {
            var service = new ProductService(new ProductRepository(new HttpClient(server), configuration), mapper);
            return new EconomicProductListViewModel(configuration, new EventAggregator(), service, dialogs);
        }

        private EconomicInvoiceListViewModel InvoiceScreen()
        {
            var http = new HttpClient(server);
            return new EconomicInvoiceListViewModel(configuration, new EventAggregator(),
                new EconomicInvoiceClient(http, configuration), new EconomicCustomerClient(http, configuration),
                new CompanyClient(http, configuration), mapper, dialogs) { CompanyId = 7 };
        }

        private void Products(params ProductDTO[] products) =>
            server.Answers[ProductsPath] = new ResponseDTO<List<ProductDTO>>(products.ToList());

        [Fact]
        public async Task Loading_products_lists_every_product_of_the_operator_as_unchanged_rows()
        {
            Products(new ProductDTO { Id = 1, Name = "Mobile", ProductGroupId = 2, Price = 99.5m, ProductGroup = new EconomicProductGroupDTO { Id = 2, Name = "Telephony" } });
            var screen = ProductScreen();

            await screen.LoadData();

            Assert.Equal(new[] { ProductsPath }, server.Calls);
            var row = Assert.Single(screen.Products);
            Assert.Equal(("Mobile", 99.5m, "Telephony", ObjectState.Unchanged), (row.Name, row.Price, row.ProductGroupName, row.ObjectState));
            Assert.False(screen.ShowBusyIndicator);
        }

        [Fact]
        public async Task A_failed_product_load_shows_the_errors_under_Loading_and_lists_nothing()
        {
            server.Answers[ProductsPath] = new ResponseDTO<List<ProductDTO>>(new ErrorDTO(404, "No access"));
            var screen = ProductScreen();

            await screen.LoadData();

            Assert.Empty(screen.Products);
            var error = Assert.Single(dialogs.Shown["Loading"]);
            Assert.Equal(("404", "No access"), (error.Code, error.Message));
        }

        [Fact]
        public async Task The_product_group_filter_keeps_the_chosen_groups_and_no_filter_shows_all()
        {
            Products(new ProductDTO { Id = 1, ProductGroupId = 1 }, new ProductDTO { Id = 2, ProductGroupId = 2 }, new ProductDTO { Id = 3, ProductGroupId = 3 });
            var screen = ProductScreen();
            await screen.LoadData();

            screen.Filters = new Dictionary<string, List<string>> { ["Product Group"] = new List<string> { "1", "3" }, ["Other"] = new List<string> { "2" } };
            screen.FilterData();
            Assert.Equal(new[] { 1, 3 }, screen.Products.Select(x => x.Id));

            screen.Filters = new Dictionary<string, List<string>>();
            screen.FilterData();
            Assert.Equal(3, screen.Products.Count);
        }

        [Fact]
        public async Task Loading_invoices_lists_the_booked_invoices_of_the_company_account()
        {
            server.Answers[DetailsPath] = new ResponseDTO<CompanyDetailDTO>(new CompanyDetailDTO { Id = 7, AccountNumber = 4711 });
            server.Answers[InvoicesPath] = new ResponseDTO<List<EconomicInvoice>>(new List<EconomicInvoice>
            {
                new EconomicInvoice { BookedInvoiceNumber = 1042, DraftInvoiceNumber = 5, TotalPrice = 100m },
                new EconomicInvoice { BookedInvoiceNumber = 1043, TotalPrice = 250m }
            });
            var screen = InvoiceScreen();

            await screen.LoadData();

            Assert.Equal(new[] { DetailsPath, InvoicesPath }, server.Calls);
            Assert.Equal(new[] { 1042, 1043 }, screen.Invoices.Select(x => x.InvoiceNumber));
            Assert.Equal("Total: 2", screen.RowCountText);

            screen.SelectedInvoices = screen.Invoices.Take(1).ToList();
            screen.SetRowCountText();
            Assert.Equal("Total: 1/2", screen.RowCountText);
        }

        [Fact]
        public async Task Without_company_details_no_invoices_are_asked_for()
        {
            server.Answers[DetailsPath] = new ResponseDTO<CompanyDetailDTO>(new ErrorDTO(500, "Down"));
            var screen = InvoiceScreen();

            await screen.LoadData();

            Assert.Equal(new[] { DetailsPath }, server.Calls);
            Assert.Equal("Load Invoices", dialogs.ShownMessage);
            Assert.Empty(screen.Invoices);
        }

        [Fact]
        public void The_configuration_registers_both_screens()
        {
            var builder = new ContainerBuilder();
            new EconomicConfiguration().RegisterIoC(builder);
            builder.RegisterInstance(configuration);
            builder.RegisterInstance(new HttpClient(server));
            builder.RegisterInstance(mapper);
            builder.RegisterInstance<IDialogHandler>(dialogs);
            builder.RegisterType<EventAggregator>().As<IEventAggregator>();
            builder.RegisterType<EconomicInvoiceClient>().As<IEconomicInvoiceClient>();
            builder.RegisterType<EconomicCustomerClient>().As<IEconomicCustomerClient>();
            builder.RegisterType<CompanyClient>().As<ICompanyClient>();

            using (var container = builder.Build())
            {
                Assert.NotNull(container.Resolve<EconomicProductListViewModel>());
                Assert.NotNull(container.Resolve<EconomicInvoiceListViewModel>());
            }
        }
    }
}
