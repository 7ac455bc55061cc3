using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using LocalCaching;
using Microsoft.Extensions.Configuration;
using TaskSystem.Configurations;
using TaskSystem.Repositories;
using TaskSystem.Services;
using Xunit;

namespace Enterprise.Tests.TaskSystem
{
    public class TaskSystemTests
    {
        /// <summary>
        /// Answers every request with the given JSON and records the URLs asked for.
        /// </summary>
        private class JsonHandler : HttpMessageHandler
        {
            private readonly string json;
            public readonly List<string> Urls = new List<string>();

            public JsonHandler(string json)
            {
                this.json = json;
            }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Urls.Add(request.RequestUri.ToString());
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK)
                {
                    Content = new StringContent(json, Encoding.UTF8, "application/json")
                });
            }
        }

        private static IConfiguration Configuration()
        {
            return new ConfigurationBuilder()
                .AddInMemoryCollection(new Dictionary<string, string> { { "ipofficeGatewayUrl", "http://localhost" } })
                .Build();
        }

        [Fact]
        public async Task GetTasks_SendsFiltersAndMapsNamesIntoTheListLines()
        {
            var handler = new JsonHandler("{\"success\":true,\"data\":[{\"id\":7,\"companyId\":12,\"name\":\"Call back\",\"priorityName\":\"High\",\"statusName\":\"Open\",\"taskGroupName\":\"Support\"}]}");
            var repository = new TaskLineRepository(new HttpClient(handler), Configuration());
            var mapper = new MapperConfiguration(c => c.AddProfile<TaskMappingConfiguration>()).CreateMapper();
            var service = new TaskLineService(repository, mapper);

            var response = await service.GetTasks(3, new List<int> { 5 }, new List<int>(), new List<int>(), new List<int>(), 12, false);

            Assert.True(response.Success);
            var task = Assert.Single(response.Data);
            Assert.Equal(7, task.Id);
            Assert.Equal(12, task.Company);
            Assert.Equal("High", task.Priority);
            Assert.Equal("Open", task.Status);
            Assert.Equal("Support", task.TaskGroup);
            string url = Assert.Single(handler.Urls);
            Assert.StartsWith("http://localhost/Tasks/v1/Tasks/3?taskToday=False", url);
            Assert.Contains("employeeIds", url);
            Assert.DoesNotContain("statusIds", url);
            Assert.EndsWith("&companyId=12", url);
        }

        [Fact]
        public async Task GetStatuses_SecondCallIsServedFromTheCache()
        {
            var handler = new JsonHandler("{\"success\":true,\"data\":[{\"id\":1,\"name\":\"New\"}]}");
            var repository = new TaskStatusRepository(new HttpClient(handler), Configuration(), new APICaching());
            var service = new TaskStatusService(repository);

            var first = await service.GetStatuses();
            var second = await service.GetStatuses();

            Assert.Single(handler.Urls);
            Assert.Equal("New", Assert.Single(first.Data).Name);
            Assert.Equal("New", Assert.Single(second.Data).Name);
        }
    }
}
