/*
 * Checks the API clients' requests and their handling of replies with no network. Most tests hand
 * a client an HttpClient over FixedResponseHandler, which answers every send with one set status
 * and JSON body and keeps the last request. A test can then assert on the DTO or exception that
 * comes back, or on the URL and headers that went out. The release-notes test instead seeds
 * StandIn, so the client's route and the filtering behind it are both exercised.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using ApiClients.CalendarAPI;
using ApiClients.CallAPI;
using ApiClients.OrderAPI;
using ApiClients.ReleaseNotesAPI;
using ApiClients.ResellerStatusAPI;
using ApiClients.StatisticsAPI;
using ApiClients.TaskAPI;
using CalendarService.Contracts.Enums;
using Enterprise.Tests.ServicesStandIn;
using ErpService.Contracts.DTO;
using Microsoft.Extensions.Configuration;
using Xunit;

namespace Enterprise.Tests.ApiClientsTests
{
    /// <summary>
    /// HelperMethods.ProcessResponseDTO, reached through CallClient.GetActiveCalls, and the requests
    /// of the part's other clients, against a handler in the test that answers every request with
    /// one fixed response (or, for routes, against the REST stand-in).
    /// </summary>
    public class HelperMethodsTests
    {
        /// <summary>
        /// Each send records the request and returns a newly built response, so one handler can
        /// serve several calls and a test reads back only the latest request.
        /// </summary>
        private sealed class FixedResponseHandler : HttpMessageHandler
        {
            private readonly HttpStatusCode status;
            private readonly string body;

            public FixedResponseHandler(HttpStatusCode status, string body)
            {
                this.status = status;
                this.body = body;
            }

            /// <summary>
            /// Null until the first send, and LastUri reads through it, so asserting on either
            /// before a request has gone out throws.
            /// </summary>
            public HttpRequestMessage LastRequest { get; private set; }

            public Uri LastUri => LastRequest.RequestUri;

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                LastRequest = request;
                return Task.FromResult(new HttpResponseMessage(status)
                {
                    Content = new StringContent(body, Encoding.UTF8, "application/json")
                });
            }
        }

        /// <summary>
        /// Each call makes a new handler, so no request or response is shared between tests.
        /// </summary>
        private static CallClient Client(HttpStatusCode status, string body)
        {
            return new CallClient(new HttpClient(new FixedResponseHandler(status, body)), Configuration());
        }

        /// <summary>
        /// Supplies the base addresses the clients built here look up. They point at loopback but
        /// are never dialed, because the handler answers every request itself.
        /// </summary>
        private static IConfiguration Configuration() => new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string> { ["jalvanoGatewayUrl"] = "http://127.0.0.1:1", ["OrderUrl"] = "http://127.0.0.1:1", ["StatisticsURL"] = "http://127.0.0.1:1" })
            .Build();

        [Fact]
        public async Task A_failed_response_throws_its_errors_and_grouped_errors_as_one_message()
        {
            // One body with both kinds of error: a flat list and messages grouped under a field
            // name. The expected text puts each flat message on its own line, then the field name,
            // a colon and that field's messages joined with commas.
            string body = "{\"success\":false," +
                          "\"errors\":[{\"errorCode\":1,\"message\":\"Company not found\"}]," +
                          "\"groupedErrors\":{\"Qty\":[{\"message\":\"Too low\"},{\"message\":\"Not a number\"}]}}";

            var ex = await Assert.ThrowsAsync<Exception>(() => Client(HttpStatusCode.OK, body).GetActiveCalls(7));

            Assert.Equal("Company not found" + Environment.NewLine + "Qty: Too low, Not a number", ex.Message);
        }

        [Fact]
        public async Task A_forbidden_status_comes_back_as_a_no_access_error_without_reading_the_body()
        {
            // "not json" would fail to parse if it were read, so getting a result at all shows the
            // 403 was turned into an error DTO from the status code alone.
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
            // A Local DateTime formatted with "O" carries the machine's UTC offset, so the
            // expected text holds whatever offset the run has.
            var from = new DateTime(2024, 1, 5, 0, 0, 0, DateTimeKind.Local);

            await new LorvaNoCallLogClient(new HttpClient(handler), configuration).GetCallLogs(1, 7, from, from.AddDays(1));

            // ParseQueryString decodes the query, so a '+' in the offset only comes back intact if
            // the client escaped it.
            Assert.Equal(from.ToString("O"), HttpUtility.ParseQueryString(handler.LastUri.Query)["fromDate"]);
        }

        [Fact]
        public async Task A_mobile_number_with_a_plus_reaches_the_server_as_written()
        {
            var handler = new FixedResponseHandler(HttpStatusCode.OK, "{\"success\":true,\"data\":[]}");
            var from = new DateTime(2024, 1, 5);

            await new MobileConsumptionClient(new HttpClient(handler), Configuration()).GetMobileConsumptions(7, "+4512345678", from, from.AddDays(1));

            // ParseQueryString reads an unescaped '+' as a space, so this passes only when the
            // client sends the plus escaped.
            Assert.Equal("+4512345678", HttpUtility.ParseQueryString(handler.LastUri.Query)["mobileNumber"]);
        }

        [Fact]
        public async Task A_calendar_password_is_sent_in_a_header_and_not_in_the_url()
        {
            var handler = new FixedResponseHandler(HttpStatusCode.OK, "{\"success\":true}");

            var response = await new CalendarClient(new HttpClient(handler), Configuration())
                .ValidateCalendar(CalendarType.Exchange2010, "anna@example.com", "https://mail.example.com", "anna", "Secret42");

            Assert.True(response.Success);
            // Checked both ways: the password is absent from the whole URL and present exactly
            // once as the Password header.
            Assert.DoesNotContain("Secret42", handler.LastUri.ToString());
            Assert.Equal("Secret42", Assert.Single(handler.LastRequest.Headers.GetValues("Password")));
        }

        [Fact]
        public async Task A_forbidden_order_types_call_comes_back_as_a_no_access_error()
        {
            var client = new OrderTypeClient(new HttpClient(new FixedResponseHandler(HttpStatusCode.Forbidden, "not json")), Configuration());

            // Same status handling as the call client: a 403 becomes a single error with code 403,
            // whatever the body holds.
            var response = await client.GetOrderTypes(1);

            Assert.False(response.Success);
            Assert.Equal(403, Assert.Single(response.Errors).ErrorCode);
        }

        [Fact]
        public async Task The_release_notes_of_a_software_are_its_own_not_the_note_with_its_id()
        {
            using (var standIn = new StandIn())
            {
                // The note's own id is 2 and its software's is 5. Asking for software 2 must find
                // nothing and software 5 must find this note, so the client filters on the
                // software id, not the note id.
                standIn.Seed("/erp/api/ReleaseNotes", new { id = 2, softwareID = 5, programVersion = "1.2", description = "Fixes" });
                var client = new ReleaseNotesClient(new HttpClient(), standIn.Configuration);

                Assert.Empty(await client.GetReleaseNotes(2));
                Assert.Equal(2, Assert.Single(await client.GetReleaseNotes(5)).Id);
            }
        }

        [Fact]
        public async Task A_task_comment_is_posted_as_a_comment_and_not_as_a_new_task()
        {
            // The reply's value holds id 12 and taskId 4. The method must return 12, the comment's
            // id, and the path check shows the call went to the comment route under the configured
            // /erp base.
            var handler = new FixedResponseHandler(HttpStatusCode.OK, "{\"success\":true,\"value\":{\"id\":12,\"taskId\":4}}");
            IConfiguration configuration = new ConfigurationBuilder()
                .AddInMemoryCollection(new Dictionary<string, string> { ["ErpURL"] = "http://127.0.0.1:1/erp" })
                .Build();

            int id = await new TaskClient(new HttpClient(handler), configuration).AddTaskComment(new TaskItemDTO { TaskId = 4, Comment = "Called back" });

            Assert.Equal(12, id);
            Assert.Equal("/erp/api/Task/AddTaskComment", handler.LastUri.AbsolutePath);
        }
    }
}
