/*
 * Wraps the appointment endpoints of the leads service behind the gateway. Each method builds a
 * URL under the configured gateway address plus /Leads/v1/Appointments, sends one request through
 * the injected HttpClient and returns the reply as a ResponseDTO envelope. Reads use GET, and
 * updates, reschedules and cancellations use PUT with a JSON body. Every method turns a 401 or 403
 * reply into a locally built ErrorDTO carrying that status code. Every other status goes to the
 * JSON reader, so callers check the envelope rather than the HTTP status. The methods share only
 * the client and base URL and can be called in any order.
 */
using ApiClients.LeadAPI.Interfaces;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using ApiClients;
using LeadSystem.Contracts.DTOs;
using LeadSystem.Contracts.Enums;

namespace ApiClients.LeadAPI
{
    public class AppointmentClient : IAppointmentClient
    {
        /// <summary>
        /// Injected and shared by all calls; nothing in this class disposes it.
        /// </summary>
        private readonly HttpClient client;
        private readonly string baseUrl;

        public AppointmentClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // Read once at construction. A missing key leaves just "/Leads", so request URLs
            // become relative paths.
            this.baseUrl = configuration["jalvanoGatewayUrl"] + "/Leads";
        }

        public async Task<ResponseDTO<List<AppointmentDetailDTO>>> GetAppointments(int wlOperatorId, ExternalType externalType, LeadFilter filter)
        {
            // The enum is sent by its numeric value: an ExternalType member whose value is 2 and
            // operator 5 give .../Leads/v1/Appointments/5?externalType=2.
            string requestUrl = $"{baseUrl}/v1/Appointments/{wlOperatorId}?externalType={(int)externalType}";
            if (filter != null)
            {
                // The filter is sent as URL-escaped JSON in the query string. A null filter leaves
                // the parameter out.
                string filterString = JsonSerializer.Serialize(filter);
                // Appended with & because the URL already carries the externalType query
                // parameter. JsonSerializer.Serialize here uses default options, so property names
                // keep their C# casing. The bodies sent by PutAsJsonAsync below use the web
                // defaults (camelCase) instead.
                requestUrl = $"{requestUrl}&filter={System.Uri.EscapeDataString(filterString)}";
            }

            HttpResponseMessage response = await client.GetAsync(requestUrl);
            // Only these two codes are answered locally, with the numeric status in the ErrorDTO.
            // Any other status, success or not, has its body deserialized as the envelope.
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized ||
               response.StatusCode == System.Net.HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<AppointmentDetailDTO>>(new ErrorDTO((int)response.StatusCode, "No access to Appointments endpoint"));
            }
            // A body of JSON null yields null rather than an envelope.
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<AppointmentDetailDTO>>>();
        }

        public async Task<ResponseDTO<AppointmentRescheduleDTO>> GetAppointmentReschedule(int wlOperatorId, int appointmentId)
        {
            // Operator and appointment ids both go into the path. This GET fetches the reschedule
            // data for one appointment without changing it.
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/Appointments/{wlOperatorId}/{appointmentId}/Reschedule");
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized ||
               response.StatusCode == System.Net.HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<AppointmentRescheduleDTO>(new ErrorDTO((int)response.StatusCode, "No access to reschedule appointment endpoint"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<AppointmentRescheduleDTO>>();
        }
        
        public async Task<ResponseDTO<AppointmentCancellationDTO>> GetAppointmentCancellation(int wlOperatorId, int appointmentId)
        {
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/Appointments/{wlOperatorId}/{appointmentId}/Cancellation");
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized ||
               response.StatusCode == System.Net.HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<AppointmentCancellationDTO>(new ErrorDTO((int)response.StatusCode, "No access to Cancel appointment endpoint"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<AppointmentCancellationDTO>>();
        }

        public async Task<ResponseDTO<List<AppointmentHistoryDTO>>> GetHistories(int wlOperatorId, int appointmentId)
        {
            // Returns the history list of one appointment, with the same access handling as the
            // other reads.
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/Appointments/{wlOperatorId}/{appointmentId}/Histories");
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized ||
               response.StatusCode == System.Net.HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<AppointmentHistoryDTO>>(new ErrorDTO((int)response.StatusCode, "No access to history Appointments endpoint"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<AppointmentHistoryDTO>>>();
        }

        public async Task<ResponseDTO<List<AppointmentDTO>>> UpdateAppointments(int wlOperatorId, ExternalType externalType, List<AppointmentDTO> Appointments)
        {

            string requestUrl = $"{baseUrl}/v1/Appointments/{wlOperatorId}?externalType={(int)externalType}";
            // The whole list goes as one JSON array body in a single PUT to the same URL the list
            // read uses, and the reply carries a list of AppointmentDTO back.
            HttpResponseMessage response = await client.PutAsJsonAsync(requestUrl, Appointments);
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized ||
               response.StatusCode == System.Net.HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<AppointmentDTO>>(new ErrorDTO((int)response.StatusCode, "No access to update Appointments endpoint"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<AppointmentDTO>>>();
        }

        public async Task<ResponseDTO> RescheduleAppointment(int wlOperatorId, ExternalType externalType, AppointmentRescheduleRequestDTO request)
        {
            // The Reschedule action sits after the operator id in the path, and the externalType
            // query follows it.
            string requestUrl = $"{baseUrl}/v1/Appointments/{wlOperatorId}/Reschedule?externalType={(int)externalType}";
            HttpResponseMessage response = await client.PutAsJsonAsync(requestUrl, request);
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized ||
               response.StatusCode == System.Net.HttpStatusCode.Forbidden)
            {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, "No access to reschedule Appointments endpoint"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }

        public async Task<ResponseDTO> CancelAppointment(int wlOperatorId, AppointmentCancelRequestDTO request)
        {
            // Cancel takes no externalType; only the operator id and the request body identify
            // what to cancel.
            string requestUrl = $"{baseUrl}/v1/Appointments/{wlOperatorId}/Cancel";
            HttpResponseMessage response = await client.PutAsJsonAsync(requestUrl, request);
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized ||
               response.StatusCode == System.Net.HttpStatusCode.Forbidden)
            {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, "No access to cancel Appointments endpoint"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
        
    }
}
