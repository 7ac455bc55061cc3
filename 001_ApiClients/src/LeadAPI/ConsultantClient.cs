/*
 * Lists, creates, updates and deletes one operator's consultants in the leads service through the
 * gateway. Every call puts the operator id in the path of /leads/v1/Consultants. A 401 or 403
 * becomes a locally built error ResponseDTO; for any other status the reply body is deserialized
 * as the ResponseDTO the server sent.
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
    public class ConsultantClient : IConsultantClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public ConsultantClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["ipofficeGatewayUrl"] + "/leads";
        }

        public async Task<ResponseDTO<List<ConsultantDTO>>> GetConsultants(int wlOperatorId)
        {
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/Consultants/{wlOperatorId}");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<ConsultantDTO>>(new ErrorDTO((int)response.StatusCode, "No access to Leads endpoint"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<ConsultantDTO>>>();
        }

        public async Task<ResponseDTO<ConsultantDTO>> CreateConsultant(int wlOperatorId, ConsultantDTO consultant)
        {
            // Create and update share the same URL and differ only in verb, POST here and PUT
            // below. The consultant travels as the JSON body.
            HttpResponseMessage response = await client.PostAsJsonAsync($"{baseUrl}/v1/Consultants/{wlOperatorId}", consultant);
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<ConsultantDTO>(new ErrorDTO((int)response.StatusCode, "No access to Leads endpoint"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<ConsultantDTO>>();
        }

        public async Task<ResponseDTO<ConsultantDTO>> UpdateConsultant(int wlOperatorId, ConsultantDTO consultant)
        {

            // The consultant's own id is not in the path, so the record is identified only through
            // the body.
            HttpResponseMessage response = await client.PutAsJsonAsync($"{baseUrl}/v1/Consultants/{wlOperatorId}", consultant);
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<ConsultantDTO>(new ErrorDTO((int)response.StatusCode, "No access to Leads endpoint"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<ConsultantDTO>>();
        }

        public async Task<ResponseDTO> DeleteConsultant(int wlOperatorId, int id)
        {

            // Delete carries both ids in the path, operator first, so operator 3 and consultant 12
            // give .../v1/Consultants/3/12.
            HttpResponseMessage response = await client.DeleteAsync($"{baseUrl}/v1/Consultants/{wlOperatorId}/{id}");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                // The error text differs from the other methods, but the ErrorDTO still keeps the
                // raw 401 or 403 status code.
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, "No access to delete consultant endpoint"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
