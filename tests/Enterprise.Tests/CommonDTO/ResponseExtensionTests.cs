/*
 * Checks how the GetResponse extensions turn an HTTP reply into a response object. A success or
 * bad-request body is read into the object, other error statuses throw HttpRequestException, and a
 * failed body without errors throws with the server's message.
 */
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using CommonDTO;
using CommonDTO.Extensions;
using Xunit;

namespace Enterprise.Tests.Responses
{
    public class ResponseExtensionTests
    {
        /// <summary>
        /// Builds a reply with a UTF-8 JSON body, so each test sets only the status and the
        /// content.
        /// </summary>
        private static HttpResponseMessage Reply(HttpStatusCode status, string body) =>
            new HttpResponseMessage(status) { Content = new StringContent(body, Encoding.UTF8, "application/json") };

        [Fact]
        public async Task A_successful_reply_is_read_with_camel_case_names()
        {
            var res = await Reply(HttpStatusCode.OK, "{\"success\":true,\"data\":42}").GetResponse<int>();

            Assert.True(res.Success);
            Assert.Equal(42, res.Data);
        }

        [Fact]
        public async Task A_bad_request_is_read_for_its_errors_and_other_failures_throw()
        {
            var res = await Reply(HttpStatusCode.BadRequest, "{\"success\":false,\"errors\":[{}]}").GetResponse();

            Assert.False(res.Success);
            Assert.Single(res.Errors);
            await Assert.ThrowsAsync<HttpRequestException>(() => Reply(HttpStatusCode.InternalServerError, "{}").GetResponse());
        }

        [Fact]
        public async Task A_failed_reply_without_errors_throws_with_the_servers_message()
        {
            // The status is OK here, so the throw comes from the body: success is false and errors
            // is null.
            var thrown = await Assert.ThrowsAsync<System.Exception>(() => Reply(HttpStatusCode.OK, "{\"Message\":\"Company is closed\",\"success\":false,\"errors\":null,\"groupedErrors\":null}").GetResponse());

            Assert.Equal("Company is closed", thrown.Message);
        }
    }
}
