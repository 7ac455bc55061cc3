/*
 * Reads the task status list from the task gateway through a cache keyed by the full request URL.
 * A cache hit returns without any HTTP call. A successful response stores the raw JSON in the
 * cache, then deserializes it. A failed response returns an empty list.
 */
using CommonDTO;
using LocalCaching.Interfaces;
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
    public class TaskStatusRepository : ITaskStatusRepository
    {
        private readonly HttpClient client;
        private readonly IAPICaching caching;
        private readonly string apiUrl;

        public TaskStatusRepository(HttpClient client, IConfiguration configuration, IAPICaching caching)
        {
            this.client = client;
            this.caching = caching;
            this.apiUrl = $"{configuration["ipofficeGatewayUrl"]}/Tasks";
        }

        /// <summary>
        /// This method will get a list of statuses.
        /// </summary>
        /// <returns>A list of TaskStatusSimpleDTOs</returns>
        public async Task<ResponseDTO<List<TaskStatusSimpleDTO>>> GetStatuses()
        {
            string url = $"{this.apiUrl}/v1/TaskStatuses";

            // The key is the full URL, so every caller shares one cached entry for the status
            // list.
            if (this.caching.HasCache(url))
            {
                return this.caching.GetCache<ResponseDTO<List<TaskStatusSimpleDTO>>>(url);
            }

            var response = await this.client.GetAsync(url);
            if (response.IsSuccessStatusCode)
            {
                string jsonResponse = await response.Content.ReadAsStringAsync();
                // The raw JSON text is what gets cached, not the deserialized object.
                this.caching.AddCache(url, jsonResponse);
                // Case-insensitive matching lets JSON names such as "data" fill a property named
                // Data.
                var jsonConfig = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
                return JsonSerializer.Deserialize<ResponseDTO<List<TaskStatusSimpleDTO>>>(jsonResponse, jsonConfig);
            }
            else
            {
                // On a non-success status the caller gets an empty list instead of an error, and
                // nothing is cached, so the next call tries the gateway again.
                return new ResponseDTO<List<TaskStatusSimpleDTO>> ( new List<TaskStatusSimpleDTO>() );
            }
        }
    }
}
