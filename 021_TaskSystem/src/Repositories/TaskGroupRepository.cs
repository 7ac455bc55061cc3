/*
 * Fetches the task groups available to an operator from the remote task service and returns them
 * as simple group DTOs.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;
using TaskSystem.Interfaces.Repositories;

namespace TaskSystem.Repositories
{
    public class TaskGroupRepository : ITaskGroupRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public TaskGroupRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["ipofficeGatewayUrl"] + "/Tasks";
        }

        public async Task<ResponseDTO<System.Collections.Generic.List<TaskGroupSimpleDTO>>> GetTaskGroups(int wlOperatorId)
        {
            // The status code is not inspected; the body is read as JSON whatever the outcome.
            var response = await client.GetAsync($"{apiUrl}/v1/TaskGroups/{wlOperatorId}");

            // A missing or empty body makes deserialization fail and the call throw.
            return await response.Content.ReadFromJsonAsync<ResponseDTO<System.Collections.Generic.List<TaskGroupSimpleDTO>>>();
        }
    }
}
