/*
 * Reads campaigns and their history from the leads service through the gateway. GetCampaigns can
 * narrow the list with an optional LeadFilter, sent as JSON in the query string. Both methods map
 * 401 or 403 to a local error ResponseDTO and otherwise deserialize the server's reply.
 */
using ApiClients.LeadAPI.Interfaces;
using CommonDTO;
using LeadSystem.Contracts.DTOs;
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
    public class CampaignClient : ICampaignClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public CampaignClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["ipofficeGatewayUrl"] + "/leads";
        }

        public async Task<ResponseDTO<List<CampaignDTO>>> GetCampaigns(int wlOperatorId, LeadFilter filter)
        {
            string requestUrl = $"{baseUrl}/v1/Campaigns/{wlOperatorId}";
            // A null filter sends no query string at all. Otherwise the filter is serialized with
            // the JsonPropertyName keys from LeadFilter. It is then escaped with
            // Uri.EscapeDataString so braces, quotes and & survive, and added with ? because this
            // URL has no query yet.
            if (filter != null)
            {
                var filterString = JsonSerializer.Serialize(filter);
                requestUrl += "?filter=" + Uri.EscapeDataString(filterString);
            }

            HttpResponseMessage response = await client.GetAsync(requestUrl);
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<CampaignDTO>>(new ErrorDTO((int)response.StatusCode, "No access to campaigns endpoint"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CampaignDTO>>>();
        }

        public async Task<ResponseDTO<List<CampaignHistoryDTO>>> GetHistories(int wlOperatorId, int campaignId)
        {
            // History is scoped by both ids in the path: operator first, then campaign.
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/Campaigns/{wlOperatorId}/{campaignId}/Histories");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<CampaignHistoryDTO>>(new ErrorDTO((int)response.StatusCode, "No access to history campaigns endpoint"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CampaignHistoryDTO>>>();
        }

    }
}
