/*
 * Reads one operator's mail default entries from the task gateway's MailDefaults endpoint over
 * HTTP. The result is returned as a ResponseDTO wrapping a list.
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
    public class TaskMailDefaultRepository : ITaskMailDefaultRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        /// <summary>
        /// The base URL is the "ipofficeGatewayUrl" configuration value with "/Tasks" added.
        /// </summary>
        public TaskMailDefaultRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.apiUrl = $"{configuration["ipofficeGatewayUrl"]}/Tasks";
            this.client = client;
        }

        /// <summary>
        /// This method will get the mail defaults for a user.
        /// </summary>
        /// <param name="wlOperatorId">Logon id</param>
        /// <returns>A list of TaskMailDefaultSimpleDTOs</returns>
        public async Task<ResponseDTO<List<TaskMailDefaultSimpleDTO>>> GetMailDefaults(int wlOperatorId)
        {
            // getDetails=false is sent on every call. The body is read as JSON whatever the HTTP
            // status code is.
            var response = await this.client.GetAsync($"{apiUrl}/v1/MailDefaults/{wlOperatorId}?getDetails=false");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<TaskMailDefaultSimpleDTO>>>();
        }
    }
}
