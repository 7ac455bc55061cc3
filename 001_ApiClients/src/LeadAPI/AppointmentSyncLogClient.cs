/*
 * Fetches the appointment sync log list for one operator from the leads service through the
 * gateway. A 401 or 403 becomes a local error ResponseDTO; otherwise the deserialized body is
 * returned.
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
    public class AppointmentSyncLogClient : IAppointmentSyncLogClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public AppointmentSyncLogClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["ipofficeGatewayUrl"] + "/leads";
        }

        public async Task<ResponseDTO<List<AppointmentSyncLogDTO>>> GetSyncLogs(int wlOperatorId)
        {
            // The operator id is a path segment. Statuses other than 401 and 403 are not checked,
            // so the body of any such reply is read as the typed ResponseDTO.
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/AppointmentSyncLogs/{wlOperatorId}");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<AppointmentSyncLogDTO>>(new ErrorDTO((int)response.StatusCode, "No access to AppointmentSyncLogs endpoint"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<AppointmentSyncLogDTO>>>();
        }
    }
}
