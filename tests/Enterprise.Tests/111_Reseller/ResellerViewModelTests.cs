using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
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
    public class ResellerViewModelTests
    {
        [Fact]
        public async Task The_grids_of_the_period_are_loaded_and_names_are_flattened()
        {
            var gateway = new UsageGateway()
                .On("GET /api/ImportLogs/3", "[{\"id\":4,\"filename\":\"a.csv\"}]")
                .On("GET /api/Aggregated/3", "[{\"msisdn\":\"4512\",\"company\":{\"name\":\"Acme\"},\"product\":{\"name\":\"Data\"},\"salesPriceSum\":9.5}]");
            var screen = UsageSetup.Screen(gateway, new UsageErrors());
            screen.Period = new DateTime(2024, 3, 1);

            await screen.LoadData();

            Assert.Contains("GET /api/Normalized/3?period=2024-03-01", gateway.Requests);
            Assert.Equal("a.csv", Assert.Single(screen.ImportLogs).FileName);
            var row = Assert.Single(screen.AggregatedRows);
            Assert.Equal(("Acme", "Data", 9.5m), (row.CompanyName, row.ProductName, row.SalesPriceSum));
        }

        [Fact]
        public async Task A_failed_renormalize_shows_the_error_and_does_not_reload()
        {
            var errors = new UsageErrors();
            var gateway = new UsageGateway().Fail("PUT /api/ImportLogs/3/4", "Locked");
            var screen = UsageSetup.Screen(gateway, errors);
            screen.SelectedImportLogs = new List<ImportLog> { new ImportLog { Id = 4 } };

            await screen.ReNormalizeImportLog();

            Assert.Equal(new[] { "Renormalize 4: Locked" }, errors.Shown);
            Assert.Equal(new[] { "PUT /api/ImportLogs/3/4" }, gateway.Requests);
        }

        [Fact]
        public void The_module_gives_the_shell_what_it_resolves()
        {
            var builder = new ContainerBuilder();
            new ResellerConfiguration().RegisterIoC(builder);
            builder.RegisterInstance(UsageSetup.Configuration()).As<IConfiguration>();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
            builder.RegisterType<WindowManager>().As<IWindowManager>().SingleInstance();
            builder.RegisterType<UsageErrors>().As<IDialogHandler>();
            builder.RegisterInstance(new HttpClient());
            builder.RegisterInstance(UsageSetup.Mapper());
            using var container = builder.Build();

            Assert.NotNull(container.Resolve<ResellerViewModel>());
            Assert.NotNull(container.Resolve<ResellerMobileListViewModel>());
            Assert.NotNull(container.Resolve<IResellerDialog>());
            Assert.NotNull(container.Resolve<IInvoiceService>());
        }
    }

    /// <summary>Answers "METHOD path" with registered data, everything else with an empty list.</summary>
    internal class UsageGateway : HttpMessageHandler
    {
        private readonly Dictionary<string, string> bodies = new();

        public List<string> Requests { get; } = new();

        public UsageGateway On(string request, string data)
        {
            bodies[request] = "{\"success\":true,\"data\":" + data + "}";
            return this;
        }

        public UsageGateway Fail(string request, string message)
        {
            bodies[request] = "{\"success\":false,\"errors\":[{\"errorCode\":1,\"message\":\"" + message + "\"}]}";
            return this;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Requests.Add(request.Method + " " + request.RequestUri.PathAndQuery);
            var answer = bodies.TryGetValue(request.Method + " " + request.RequestUri.AbsolutePath, out var b) ? b : "{\"success\":true,\"data\":[]}";
            return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(answer, Encoding.UTF8, "application/json") });
        }
    }

    internal class UsageErrors : IDialogHandler
    {
        public List<string> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<WPFDialogs.Presentation.Error>> errors, string title = null)
        {
            foreach (var row in errors)
            {
                row.Value.ForEach(e => Shown.Add(row.Key + ": " + e.Message));
            }
            return null;
        }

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
        public static IConfiguration Configuration() =>
            new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ResellerAPI"] = "http://localhost:5000/api/",
                ["WLoperatorID"] = "3"
            }).Build();

        public static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<ResellerMappingConfiguration>()).CreateMapper();

        public static ResellerViewModel Screen(UsageGateway gateway, IDialogHandler dialogs)
        {
            var http = new HttpClient(gateway);
            var configuration = Configuration();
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
