/*
 * Fetches the list of task priorities from the task gateway with a single GET and no caching. It
 * returns the JSON body deserialized as a ResponseDTO.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;
using TaskSystem.Interfaces.Repositories;

namespace TaskSystem.Repositories
{
    public class TaskPriorityRepository : ITaskPriorityRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        /// <summary>
        /// The base URL is the "ipofficeGatewayUrl" configuration value with "/Tasks" added.
        /// </summary>
        public TaskPriorityRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.apiUrl = $"{configuration["ipofficeGatewayUrl"]}/Tasks";
        }

        /// <summary>
        /// This method will get a list of task priorities.
        /// </summary>
        /// <returns>A list of TaskPrioritySimpleDTOs</returns>
        public async Task<ResponseDTO<List<TaskPrioritySimpleDTO>>> GetPriorities()
        {
            // Takes no parameters. The body is deserialized as JSON without checking the HTTP
            // status code.
            var response = await this.client.GetAsync($"{apiUrl}/v1/TaskPriorities");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<TaskPrioritySimpleDTO>>>();
        }
    }
}
