using CommonDTO;
using Microsoft.Extensions.Configuration;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;
using TaskSystem.Interfaces.Repositories;

namespace TaskSystem.Repositories
{
    /// <summary>
    /// Reads and writes the per-employee task setup. Create uses POST and update uses PUT to the
    /// same path, so the caller must know whether a setup already exists.
    /// </summary>
    public class TaskSetupRepository : ITaskSetupRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public TaskSetupRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.apiUrl = $"{configuration["ipofficeGatewayUrl"]}/Tasks";
        }

        /// <summary>
        /// This method will get a task setup for a user.
        /// </summary>
        /// <param name="employeeId">The id of the employee to get the setup for</param>
        /// <returns>A TaskSetupDTO</returns>
        public async Task<ResponseDTO<TaskSetupDTO>> GetTaskSetup(int employeeId)
        {
            // The setup is looked up by employee id, not by the logon id the task calls use.
            var response = await this.client.GetAsync($"{apiUrl}/v1/TaskSetups/{employeeId}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<TaskSetupDTO>>();
        }

        /// <summary>
        /// This method will create a task setup for a user.
        /// </summary>
        /// <param name="taskSetup">The object of the task setup to create</param>
        /// <returns>The response of the request</returns>
        public async Task<ResponseDTO<TaskSetupDTO>> CreateTaskSetup(TaskSetupDTO taskSetup)
        {
            // The whole DTO is serialized as is with default options; the server sees every
            // property, including unset ones as defaults or null.
            string myContent = JsonSerializer.Serialize(taskSetup);
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            ByteArrayContent byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var response = await this.client.PostAsync($"{apiUrl}/v1/TaskSetups", byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<TaskSetupDTO>>();
        }

        /// <summary>
        /// This method will update a task setup for a user.
        /// </summary>
        /// <param name="taskSetup">The object of the task setup to update</param>
        /// <returns>The response of the request</returns>
        public async Task<ResponseDTO<TaskSetupDTO>> UpdateTaskSetup(TaskSetupDTO taskSetup)
        {
            // Update returns the stored setup, so callers can replace their copy with the server's
            // version.
            string myContent = JsonSerializer.Serialize(taskSetup);
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            ByteArrayContent byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var response = await this.client.PutAsync($"{apiUrl}/v1/TaskSetups", byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<TaskSetupDTO>>();
        }
    }
}
