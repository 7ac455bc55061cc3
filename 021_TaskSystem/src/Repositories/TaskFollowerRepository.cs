/*
 * Adds or removes an employee as a follower of a task through the remote task service, addressing
 * the follower entirely by the operator, task and employee ids in the URL path.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using TaskSystem.Interfaces.Repositories;

namespace TaskSystem.Repositories
{
    public class TaskFollowerRepository : ITaskFollowerRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public TaskFollowerRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["ipofficeGatewayUrl"] + "/Tasks";
        }

        public async Task<ResponseDTO> CreateFollower(int wlOperatorId, int taskId, int employeeId)
        {
            // The request carries no body; all three ids travel in the path.
            var request = new HttpRequestMessage(HttpMethod.Post,
                                                 $"{apiUrl}/v1/TaskFollowers/{wlOperatorId}/{taskId}/{employeeId}");

            var response = await client.SendAsync(request);

            // The status code is not checked, so any reply body, including an error status, is
            // deserialized with System.Text.Json web defaults into a ResponseDTO.
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }

        public async Task<ResponseDTO> DeleteFollower(int wlOperatorId, int taskId, int employeeId)
        {
            var request = new HttpRequestMessage(HttpMethod.Delete,
                                                $"{apiUrl}/v1/TaskFollowers/{wlOperatorId}/{taskId}/{employeeId}");

            var response = await client.SendAsync(request);

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
