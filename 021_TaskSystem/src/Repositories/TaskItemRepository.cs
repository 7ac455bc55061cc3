/*
 * Reads, creates and updates task items against the remote task service. Reads use the operator
 * and task ids in the path, while create and update send the whole item as a JSON body to one
 * operator-scoped URL and differ only in using POST versus PUT.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;
using TaskSystem.Interfaces.Repositories;
using System.Text;
using System.Net.Http.Headers;


namespace TaskSystem.Repositories
{
    public class TaskItemRepository : ITaskItemRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public TaskItemRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["ipofficeGatewayUrl"] + "/Tasks";
        }

        public async Task<ResponseDTO<System.Collections.Generic.List<TaskItemDTO>>> GetTaskItems(int wlOperatorId, int taskId, bool getHtml)
        {
            // The bool is written as True or False in the query string, for example getHtml=True.
            var response = await client.GetAsync($"{apiUrl}/v1/TaskItems/{wlOperatorId}/{taskId}?getHtml={getHtml}");

            return await response.Content.ReadFromJsonAsync<ResponseDTO<System.Collections.Generic.List<TaskItemDTO>>>();
        }

        public async Task<ResponseDTO<TaskItemDTO>> CreateTaskItem(int wlOperatorId,
                                                                    TaskItemDTO TaskItem)
        {
            // Serialized with default System.Text.Json options, so property names keep their C#
            // casing.
            var myContent = JsonSerializer.Serialize(TaskItem);

            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);

            var byteContent = new ByteArrayContent(buffer);

            // Setting the content type by hand is required because ByteArrayContent has none of
            // its own.
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var response = await client.PostAsync($"{apiUrl}/v1/TaskItems/{wlOperatorId}", byteContent);

            return await response.Content.ReadFromJsonAsync<ResponseDTO<TaskItemDTO>>();
        }

        public async Task<ResponseDTO<TaskItemDTO>> UpdateTaskItem(int wlOperatorId,
                                                                    TaskItemDTO TaskItem)
        {
            var myContent = JsonSerializer.Serialize(TaskItem);

            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);

            var byteContent = new ByteArrayContent(buffer);

            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // The URL holds no item id, so the service must identify the item from the body.
            var response = await client.PutAsync($"{apiUrl}/v1/TaskItems/{wlOperatorId}", byteContent);

            return await response.Content.ReadFromJsonAsync<ResponseDTO<TaskItemDTO>>();
        }
    }
}
