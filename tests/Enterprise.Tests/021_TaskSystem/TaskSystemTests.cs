/*
 * Tests the task services over the StandIn HTTP service. One test maps seeded task JSON through
 * TaskMappingConfiguration into list lines. The other shows that TaskStatusService answers a
 * repeated request from APICaching.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using AutoMapper;
using Enterprise.Tests.ServicesStandIn;
using LocalCaching;
using TaskSystem.Configurations;
using TaskSystem.Repositories;
using TaskSystem.Services;
using Xunit;

namespace Enterprise.Tests.TaskSystem
{
    public class TaskSystemTests
    {
        [Fact]
        public async Task GetTasks_SendsFiltersAndMapsNamesIntoTheListLines()
        {
            using var standIn = new StandIn();
            // Two tasks, for companies 12 and 13, are seeded under the path for the first
            // argument, 3.
            standIn.Seed("/office/Tasks/v1/Tasks/3",
                new { id = 7, companyId = 12, name = "Call back", priorityName = "High", statusName = "Open", taskGroupName = "Support" },
                new { id = 8, companyId = 13, name = "Other company", priorityName = "Low", statusName = "Open", taskGroupName = "Support" });
            var repository = new TaskLineRepository(new HttpClient(), standIn.Configuration);
            var mapper = new MapperConfiguration(c => c.AddProfile<TaskMappingConfiguration>()).CreateMapper();
            var service = new TaskLineService(repository, mapper);

            // The 12 passed here is expected to keep only the company 12 task, id 7.
            var response = await service.GetTasks(3, new List<int> { 5 }, new List<int>(), new List<int>(), new List<int>(), 12, false);

            Assert.True(response.Success);
            var task = Assert.Single(response.Data);
            // The priorityName, statusName and taskGroupName fields of the JSON end up in
            // Priority, Status and TaskGroup.
            Assert.Equal((7, 12, "High", "Open", "Support"), (task.Id, task.Company, task.Priority, task.Status, task.TaskGroup));
        }

        [Fact]
        public async Task GetStatuses_SecondCallIsServedFromTheCache()
        {
            using var standIn = new StandIn();
            standIn.Seed("/office/Tasks/v1/TaskStatuses", new { id = 1, name = "New" });
            var service = new TaskStatusService(new TaskStatusRepository(new HttpClient(), standIn.Configuration, new APICaching()));

            var first = await service.GetStatuses();
            // Reseeding changes what the StandIn would return. The second call still gets "New",
            // so its answer came from the cache.
            standIn.Seed("/office/Tasks/v1/TaskStatuses", new { id = 2, name = "Done" });
            var second = await service.GetStatuses();

            Assert.Equal("New", Assert.Single(first.Data).Name);
            Assert.Equal("New", Assert.Single(second.Data).Name);
        }
    }
}
