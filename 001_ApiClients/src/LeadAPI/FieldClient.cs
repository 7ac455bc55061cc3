/*
 * Reads one operator's field definitions, and the change history of a single field, from the leads
 * service through the gateway. Both methods map 401 or 403 to a local error ResponseDTO. Otherwise
 * they deserialize the reply as the server's typed ResponseDTO.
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
    public class FieldClient : IFieldClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public FieldClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["ipofficeGatewayUrl"] + "/leads";
        }

        public async Task<ResponseDTO<List<FieldDTO>>> GetFields(int wlOperatorId)
        {
            // Unlike campaigns and leads, fields take no filter, so the operator's whole list is
            // requested.
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/Fields/{wlOperatorId}");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<FieldDTO>>(new ErrorDTO((int)response.StatusCode, "No access to Fields endpoint"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<FieldDTO>>>();
        }


        public async Task<ResponseDTO<List<FieldHistoryDTO>>> GetHistories(int wlOperatorId, int FieldId)
        {
            // The operator id and field id become consecutive path segments before Histories. Any
            // status other than 401 or 403 goes straight to deserialization.
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/Fields/{wlOperatorId}/{FieldId}/Histories");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<FieldHistoryDTO>>(new ErrorDTO((int)response.StatusCode, "No access to history Fields endpoint"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<FieldHistoryDTO>>>();
        }

    }
}
