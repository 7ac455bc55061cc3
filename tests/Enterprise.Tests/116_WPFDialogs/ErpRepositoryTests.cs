/*
 * Checks ErpRepository.GetDataHistory through an HttpClient whose ServiceHandler returns a fixed
 * status and body with no network involved. Each test can then check both the address the
 * repository builds from the ErpURL setting and how it treats the reply, a wrapped list on success
 * and an exception on a server error.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using WPFDialogs.Repositories;
using Xunit;

namespace Enterprise.Tests.Dialogs
{
    public class ErpRepositoryTests
    {
        /// <summary>
        /// Answers every request with one status and body, and keeps the last request's address.
        /// </summary>
        private class ServiceHandler : HttpMessageHandler
        {
            /// <summary>
            /// Same status and body for every request; only the last request's address is kept.
            /// </summary>
            private readonly HttpStatusCode status;
            private readonly string body;

            public ServiceHandler(HttpStatusCode status, string body)
            {
                this.status = status;
                this.body = body;
            }

            public Uri RequestUri { get; private set; }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                RequestUri = request.RequestUri;
                // The body is labelled as UTF-8 JSON so the repository reads it as it would a real
                // reply.
                return Task.FromResult(new HttpResponseMessage(status) { Content = new StringContent(body, Encoding.UTF8, "application/json") });
            }
        }

        private static ErpRepository Repository(ServiceHandler handler)
        {
            // ErpURL is the only setting the repository needs here, and the address asserted below
            // is built from it.
            var configuration = new ConfigurationBuilder()
                .AddInMemoryCollection(new Dictionary<string, string> { { "ErpURL", "http://localhost:5000" } })
                .Build();
            return new ErpRepository(new HttpClient(handler), configuration);
        }

        [Fact]
        public async Task GetDataHistory_ReturnsTheRowsHistoryFromTheService()
        {
            var handler = new ServiceHandler(HttpStatusCode.OK,
                "{\"Success\":true,\"Value\":[{\"Id\":3,\"ColumnName\":\"Name\",\"OldValue\":\"A\",\"NewValue\":\"B\"}]}");

            var history = await Repository(handler).GetDataHistory("Employees", 12);

            // Table name and row id become the last two path segments under api/History.
            Assert.Equal("http://localhost:5000/api/History/Employees/12", handler.RequestUri.ToString());
            var entry = Assert.Single(history);
            Assert.Equal(3, entry.Id);
            Assert.Equal("B", entry.NewValue);
        }

        [Fact]
        public async Task GetDataHistory_ServerErrorThrowsHttpRequestException()
        {
            // An empty body with status 500 must end in HttpRequestException, not in a failure to
            // parse the empty text.
            var handler = new ServiceHandler(HttpStatusCode.InternalServerError, "");

            await Assert.ThrowsAsync<HttpRequestException>(() => Repository(handler).GetDataHistory("Employees", 12));
        }
    }
}
