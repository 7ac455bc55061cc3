/*
 * Wraps the appointment-status endpoints of the leads service behind the gateway: list, create,
 * update and delete. Each method sends one HTTP call to the configured gateway URL plus
 * /leads/v1/AppointmentStatuses. A 401 or 403 reply becomes a locally built error ResponseDTO. Any
 * other reply has its body deserialized as the ResponseDTO the server returned.
 */
using ApiClients.LeadAPI.Interfaces;
using CommonDTO;
using LeadSystem.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;

namespace ApiClients.LeadAPI
{
    public class AppointmentStatusClient : IAppointmentStatusClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public AppointmentStatusClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // The URL is read once per instance. If the ipofficeGatewayUrl key is absent, the
            // indexer yields null and the concatenation leaves only "/leads", a relative path.
            baseUrl = configuration["ipofficeGatewayUrl"] + "/leads";
        }

        public async Task<ResponseDTO<List<AppointmentStatusDTO>>> GetAppointmentStatuss()
        {
            HttpResponseMessage response = await client.GetAsync(baseUrl + "/v1/AppointmentStatuses");
            // Only Unauthorized and Forbidden are mapped here. Any other status, including 404 or
            // 500, falls through and its body is read as a ResponseDTO, so a non-JSON error body
            // makes the read throw.
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<AppointmentStatusDTO>>(new ErrorDTO((int)response.StatusCode, "No access to Leads endpoint"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<AppointmentStatusDTO>>>();
        }

        public async Task<ResponseDTO<AppointmentStatusDTO>> CreateAppointmentStatus(AppointmentStatusDTO appointmentStatus)
        {
            HttpResponseMessage response = await client.PostAsJsonAsync(baseUrl + "/v1/AppointmentStatuses", appointmentStatus);
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<AppointmentStatusDTO>(new ErrorDTO((int)response.StatusCode, "No access to Leads endpoint"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<AppointmentStatusDTO>>();
        }

        public async Task<ResponseDTO<AppointmentStatusDTO>> UpdateAppointmentStatus(AppointmentStatusDTO appointmentStatus)
        {

            // No id goes into the path, which ends in a slash, so the record to update is
            // identified only through the body.
            HttpResponseMessage response = await client.PutAsJsonAsync(baseUrl + "/v1/AppointmentStatuses/", appointmentStatus);
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<AppointmentStatusDTO>(new ErrorDTO((int)response.StatusCode, "No access to Leads endpoint"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<AppointmentStatusDTO>>();
        }

        public async Task<ResponseDTO> DeleteAppointmentStatus(int id)
        {

            // The id is the last path segment, so id 7 gives .../v1/AppointmentStatuses/7. The
            // reply is read as the untyped ResponseDTO.
            HttpResponseMessage response = await client.DeleteAsync($"{baseUrl}/v1/AppointmentStatuses/{id}");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, "No access to delete AppointmentStatus endpoint"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
