/*
 * Reads and bulk-updates one operator's leads in the leads service through the gateway, and
 * fetches a lead's history. The list and update calls carry an ExternalType as a numeric query
 * parameter, and GetLeads can add a JSON-encoded LeadFilter. Each method maps 401 or 403 to a
 * local error ResponseDTO and otherwise deserializes the reply.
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
    public class LeadClient : ILeadClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public LeadClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["ipofficeGatewayUrl"] + "/leads";
        }

        public async Task<ResponseDTO<List<LeadDTO>>> GetLeads(int wlOperatorId, ExternalType externalType, LeadFilter filter)
        {
            // The enum is cast to int so its numeric value, not its name, goes into the query; a
            // member with value 2 gives ?externalType=2.
            string requestUrl = $"{baseUrl}/v1/Leads/{wlOperatorId}?externalType={(int)externalType}";
            // The filter is appended with & because externalType has already opened the query. A
            // null filter leaves only externalType.
            if (filter != null)
            {
                var filterString = JsonSerializer.Serialize(filter);
                requestUrl += "&filter=" + Uri.EscapeDataString(filterString);
            }

            HttpResponseMessage response = await client.GetAsync(requestUrl);
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<LeadDTO>>(new ErrorDTO((int)response.StatusCode, "No access to Leads endpoint"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<LeadDTO>>>();
        }


        public async Task<ResponseDTO<List<LeadHistoryDTO>>> GetHistories(int wlOperatorId, int LeadId)
        {
            // History takes the operator and lead ids as path segments and sends no query.
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/Leads/{wlOperatorId}/{LeadId}/Histories");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<LeadHistoryDTO>>(new ErrorDTO((int)response.StatusCode, "No access to history Leads endpoint"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<LeadHistoryDTO>>>();
        }

        public async Task<ResponseDTO<List<LeadDTO>>> UpdateLeads(int wlOperatorId, ExternalType externalType, List<LeadDTO> leads)
        {
            // This uses the same URL as GetLeads but with PUT, and the whole list is serialized as
            // one JSON array body. The reply is the server's list of leads.
            string requestUrl = $"{baseUrl}/v1/Leads/{wlOperatorId}?externalType={(int)externalType}";
            HttpResponseMessage response = await client.PutAsJsonAsync<List<LeadDTO>>(requestUrl, leads);
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<LeadDTO>>(new ErrorDTO((int)response.StatusCode, "No access to update Leads endpoint"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<LeadDTO>>>();
        }

    }
}
