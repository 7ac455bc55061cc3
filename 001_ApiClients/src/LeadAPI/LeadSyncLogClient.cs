/*
 * Fetches the lead sync log list for one operator from the leads service through the gateway. A
 * 401 or 403 returns a local error ResponseDTO; otherwise the deserialized reply is returned.
 */
using ApiClients.LeadAPI.Interfaces;
using CommonDTO;
using LeadSystem.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.LeadAPI
{
    public class LeadSyncLogClient : ILeadSyncLogClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public LeadSyncLogClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["ipofficeGatewayUrl"] + "/leads";
        }

        public async Task<ResponseDTO<List<LeadSyncLogDTO>>> GetSyncLogs(int wlOperatorId)
        {
            // Mirrors the appointment sync log client, with only the LeadSyncLogs path segment and
            // the DTO type differing. Other error statuses still reach deserialization.
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/LeadSyncLogs/{wlOperatorId}");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<LeadSyncLogDTO>>(new ErrorDTO((int)response.StatusCode, "No access to LeadSyncLogs endpoint"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<LeadSyncLogDTO>>>();
        }
    }
}
