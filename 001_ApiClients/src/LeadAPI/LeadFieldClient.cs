/*
 * Reads and updates one operator's lead field values in the leads service through the gateway, and
 * traces their history. The list and update calls carry ExternalType as a numeric query parameter,
 * and the list call can add a JSON-encoded LeadFilter. Each method maps 401 or 403 to a local
 * error ResponseDTO and otherwise deserializes the reply.
 */
using ApiClients.LeadAPI.Interfaces;
using CommonDTO;
using LeadSystem.Contracts.DTOs;
using LeadSystem.Contracts.Enums;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;

namespace ApiClients.LeadAPI
{
    public class LeadFieldClient : ILeadFieldClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public LeadFieldClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["ipofficeGatewayUrl"] + "/leads";
        }

        public async Task<ResponseDTO<List<LeadFieldDTO>>> GetLeadFields(int wlOperatorId, ExternalType externalType, LeadFilter filter)
        {
            string requestUrl = $"{baseUrl}/v1/LeadFields/{wlOperatorId}?externalType={(int)externalType}";
            // The filter follows with & because externalType has already started the query string.
            // It is JSON with the LeadFilter keys, escaped with Uri.EscapeDataString.
            if (filter != null)
            {
                var filterString = JsonSerializer.Serialize(filter);
                requestUrl += "&filter=" + Uri.EscapeDataString(filterString);
            }

            HttpResponseMessage response = await client.GetAsync(requestUrl);
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<LeadFieldDTO>>(new ErrorDTO((int)response.StatusCode, "No access to Leads field endpoint"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<LeadFieldDTO>>>();
        }


        public async Task<ResponseDTO<List<LeadFieldHistoryDTO>>> GetHistories(int wlOperatorId, int LeadId, int fieldId)
        {
            // A single field's history is addressed by three path segments: operator, lead, then
            // field.
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/LeadFields/{wlOperatorId}/{LeadId}/{fieldId}/Histories");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<LeadFieldHistoryDTO>>(new ErrorDTO((int)response.StatusCode, "No access to history Leads field endpoint"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<LeadFieldHistoryDTO>>>();
        }

        public async Task<ResponseDTO<List<LeadFieldDTO>>> UpdateLeadFields(int wlOperatorId, ExternalType externalType, int leadId, LeadDTO lead)
        {
            // Updating targets one lead: its id is in the path and a whole LeadDTO is the body.
            // The reply is typed as a list of LeadFieldDTO rather than a LeadDTO.
            string requestUrl = $"{baseUrl}/v1/LeadFields/{wlOperatorId}/{leadId}?externalType={(int)externalType}";
            HttpResponseMessage response = await client.PutAsJsonAsync<LeadDTO>(requestUrl, lead);
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<LeadFieldDTO>>(new ErrorDTO((int)response.StatusCode, "No access to update Leads field endpoint"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<LeadFieldDTO>>>();
        }

    }
}
