using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using ApiClients.CallAPI;
using ApiClients.ResellerStatusAPI;
using Microsoft.Extensions.Configuration;
using Xunit;

namespace Enterprise.Tests.ApiClientsTests
{
    /// <summary>
    /// HelperMethods.ProcessResponseDTO, reached through CallClient.GetActiveCalls, against a
    /// handler in the test that answers every request with one fixed response.
    /// </summary>
    public class HelperMethodsTests
    {
        private sealed class FixedResponseHandler : HttpMessageHandler
        {
            private readonly HttpStatusCode status;
            private readonly string body;

            public FixedResponseHandler(HttpStatusCode status, string body)
            {
                this.status = status;
                this.body = body;
            }

            public Uri LastUri { get; private set; }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                LastUri = request.RequestUri;
                return Task.FromResult(new HttpResponseMessage(status)
                {
                    Content = new StringContent(body, Encoding.UTF8, "application/json")
                });
            }
        }

        private static CallClient Client(HttpStatusCode status, string body)
        {
            IConfiguration configuration = new ConfigurationBuilder()
                .AddInMemoryCollection(new Dictionary<string, string> { ["jalvanoGatewayUrl"] = "http://127.0.0.1:1" })
                .Build();
            return new CallClient(new HttpClient(new FixedResponseHandler(status, body)), configuration);
        }

        [Fact]
        public async Task A_failed_response_throws_its_errors_and_grouped_errors_as_one_message()
        {
            string body = "{\"success\":false," +
                          "\"errors\":[{\"errorCode\":1,\"message\":\"Company not found\"}]," +
                          "\"groupedErrors\":{\"Qty\":[{\"message\":\"Too low\"},{\"message\":\"Not a number\"}]}}";

            var ex = await Assert.ThrowsAsync<Exception>(() => Client(HttpStatusCode.OK, body).GetActiveCalls(7));

            Assert.Equal("Company not found" + Environment.NewLine + "Qty: Too low, Not a number", ex.Message);
        }

        [Fact]
        public async Task A_forbidden_status_comes_back_as_a_no_access_error_without_reading_the_body()
        {
            var response = await Client(HttpStatusCode.Forbidden, "not json").GetActiveCalls(7);

            Assert.False(response.Success);
            var error = Assert.Single(response.Errors);
            Assert.Equal(403, error.ErrorCode);
            Assert.Equal("No access", error.Message);
        }

        [Fact]
        public async Task Call_log_dates_reach_the_server_with_their_offset()
        {
            var handler = new FixedResponseHandler(HttpStatusCode.OK, "{\"success\":true,\"data\":[]}");
            IConfiguration configuration = new ConfigurationBuilder()
                .AddInMemoryCollection(new Dictionary<string, string> { ["jalvanoGatewayUrl"] = "http://127.0.0.1:1" })
                .Build();
            var from = new DateTime(2024, 1, 5, 0, 0, 0, DateTimeKind.Local);

            await new LorvaNoCallLogClient(new HttpClient(handler), configuration).GetCallLogs(1, 7, from, from.AddDays(1));

            Assert.Equal(from.ToString("O"), HttpUtility.ParseQueryString(handler.LastUri.Query)["fromDate"]);
        }
    }
}
