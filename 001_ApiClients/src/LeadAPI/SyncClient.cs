/*
 * Asks the leads service, through the gateway, to sync one appointment, or all of an operator's
 * planned appointments, to calendar events. Both calls are PUTs with no body and with their ids in
 * the query string. Unlike the other clients, they never read the reply body.
 */
using ApiClients.LeadAPI.Interfaces;
using CommonDTO;
using LeadSystem.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.LeadAPI
{
    public class SyncClient : ISyncClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public SyncClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["ipofficeGatewayUrl"] + "/leads";
        }

        public async Task<ResponseDTO> SyncAppointment(int wlOperatorId, int appointmentId)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, $"{baseUrl}/v1/Syncs/Appointments/CalendarEvents?wlOperatorId={wlOperatorId}&appointmentId={appointmentId}");

            HttpResponseMessage response = await client.SendAsync(request);

            // Any non-2xx status becomes an ErrorDTO carrying that status code, not just 401 or
            // 403.
            if (!response.IsSuccessStatusCode)
            {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, "Could not sync appointment"));
            }

            // Success is reported as a plain ResponseDTO(true), so nothing the server returned
            // reaches the caller.
            return new ResponseDTO(true);
        }

        public async Task<ResponseDTO> SyncPlannedAppointments(int wlOperatorId)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, $"{baseUrl}/v1/Syncs/Appointments/PlannedCalendarEvents?wlOperatorId={wlOperatorId}");

            HttpResponseMessage response = await client.SendAsync(request);

            if (!response.IsSuccessStatusCode)
            {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, "Could not sync planned appointments"));
            }

            return new ResponseDTO(true);
        }
    }
}
