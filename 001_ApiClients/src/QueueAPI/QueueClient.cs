/*
 * Requests a company's queue list from the gateway's queues route through the injected HttpClient
 * and returns either the gateway's ResponseDTO body or a locally built error.
 */
using ApiClients.QueueAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using QueueService.Contracts.DTOs;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.QueueAPI
{
    public class QueueClient : IQueueClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public QueueClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["jalvanoGatewayUrl"] + "/queues";
        }

        public async Task<ResponseDTO<List<QueueDTO>>> GetQueues(int companyId, bool showHidden)
        {
            // showHidden is written with bool formatting, so the query reads showHidden=True or
            // showHidden=False.
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/queues/{companyId}?showHidden={showHidden}");

            if (!response.IsSuccessStatusCode)
            {
                // Any non-success status gives error code 0 with a fixed message, and the failed
                // response body is not read.
                return new ResponseDTO<List<QueueDTO>>(new ErrorDTO(0,"Could not load queues"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<QueueDTO>>>();
        }

    }
}
