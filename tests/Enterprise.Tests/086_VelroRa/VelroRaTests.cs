using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ApiClients.VelroRaAPI;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using Microsoft.Extensions.Configuration;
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
    /// <summary>Answers each request path with the JSON body given for it and records the paths.</summary>
    internal class VelroRaGateway : HttpMessageHandler
    {
        public Dictionary<string, string> Bodies { get; } = new();
        public List<string> Paths { get; } = new();

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var path = request.RequestUri.AbsolutePath;
            Paths.Add(request.Method + " " + path);
            var body = Bodies.TryGetValue(path, out var b) ? b : "{\"Success\":false,\"Errors\":[{\"ErrorCode\":99,\"Message\":\"no route\"}]}";
            return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body, Encoding.UTF8, "application/json") });
        }
    }

    /// <summary>Records the error lists the screens show.</summary>
    internal class VelroRaShownErrors : IDialogHandler
    {
        public List<List<ErrorDTO>> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            Shown.Add(errors);
            return null;
        }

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

    public class VelroRaTests
    {
        private readonly VelroRaGateway gateway = new VelroRaGateway();
        private readonly VelroRaShownErrors errors = new VelroRaShownErrors();
        private readonly IConfiguration configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
        {
            ["WLoperatorID"] = "5",
            ["ipofficeGatewayUrl"] = "http://localhost",
            ["jalvanoGatewayUrl"] = "http://localhost",
        }).Build();
        private readonly IMapper mapper = new MapperConfiguration(c => c.AddProfile<VelroRaMappingConfiguration>()).CreateMapper();

        private CustomerListViewModel CustomerList() =>
            new CustomerListViewModel(configuration, new EventAggregator(),
                new CustomerService(new CustomerClient(new HttpClient(gateway), configuration), mapper), errors, null, null)
            { CompanyId = 42 };

        [Fact]
        public async Task Loading_customers_shows_the_companys_customer_clean()
        {
            gateway.Bodies["/integrations/velrora/v1/customers/5/42"] =
                "{\"Success\":true,\"Data\":{\"CompanyId\":42,\"WLOperatorId\":5,\"Name\":\"Acme\"}}";
            var screen = CustomerList();

            await screen.LoadData();

            var row = Assert.Single(screen.Customers);
            Assert.Equal((42, "Acme", ObjectState.Unchanged), (row.CompanyId, row.Name, row.ObjectState));
            Assert.Empty(errors.Shown);
        }

        [Theory]
        [InlineData(7, 0)]   // customer not found: silent, empty list
        [InlineData(9, 1)]   // any other failure is shown
        public async Task A_failed_customer_load_is_shown_unless_the_customer_is_not_found(int code, int shown)
        {
            gateway.Bodies["/integrations/velrora/v1/customers/5/42"] =
                "{\"Success\":false,\"Errors\":[{\"ErrorCode\":" + code + ",\"Message\":\"x\"}]}";
            var screen = CustomerList();

            await screen.LoadData();

            Assert.Empty(screen.Customers);
            Assert.Equal(shown, errors.Shown.Count);
        }

        [Fact]
        public async Task A_missing_whitelabel_reseller_starts_a_new_record_to_insert()
        {
            gateway.Bodies["/integrations/velrora/v1/whitelabelresellers/5"] =
                "{\"Success\":false,\"Errors\":[{\"ErrorCode\":1,\"Message\":\"not found\"}]}";
            var http = new HttpClient(gateway);
            var screen = new WhitelabelResellerDetailViewModel(configuration, new EventAggregator(),
                new WhitelabelResellerService(new WhitelabelResellerClient(http, configuration), mapper), errors,
                new IntegrationClient(http, configuration),
                new PhoneConnectorService(new PhoneConnectorClient(http, configuration), mapper));

            await screen.LoadData();

            Assert.Equal((5, ObjectState.Insert), (screen.WhitelabelReseller.WLOperatorId, screen.WhitelabelReseller.ObjectState));
            Assert.False(screen.ButtonsEnabled);
            Assert.Empty(errors.Shown);
        }
    }
}
