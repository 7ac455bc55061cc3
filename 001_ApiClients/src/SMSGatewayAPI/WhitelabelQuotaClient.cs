/*
 * Manages an operator's white-label SMS quota on the SMS gateway, with one GET, POST, PUT or
 * DELETE per method. It reads the same base address setting as the company quota client, once, in
 * the constructor. Replies are deserialized as a ResponseDTO whatever the status code, and a body
 * that is not valid JSON for that type makes ReadFromJsonAsync throw.
 */
using ApiClients.SMSGatewayAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using SMSGateway.Contracts.DTOs;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.SMSGatewayAPI
{
    public class WhitelabelQuotaClient : IWhitelabelQuotaClient
    {
        readonly HttpClient client;
        readonly string baseUrl;
        public WhitelabelQuotaClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["SMSGateway"];
        }
        public async Task<ResponseDTO<WhitelabelQuotaDTO>> GetWhitelabelQuota(int wlOperatorId)
        {
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/api/WhitelabelQuotas/{wlOperatorId}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<WhitelabelQuotaDTO>>();
        }

        public async Task<ResponseDTO<WhitelabelQuotaDTO>> CreateWhitelabelQuota(WhitelabelQuotaDTO whitelabelQuota)
        {
            // Unlike get and delete, create and update put no operator id in the URL, so the
            // target quota is given only by the JSON body.
            HttpResponseMessage response = await client.PostAsJsonAsync($"{baseUrl}/api/WhitelabelQuotas", whitelabelQuota);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<WhitelabelQuotaDTO>>();
        }

        public async Task<ResponseDTO<WhitelabelQuotaDTO>> UpdateWhitelabelQuota(WhitelabelQuotaDTO whitelabelQuota)
        {
            HttpResponseMessage response = await client.PutAsJsonAsync($"{baseUrl}/api/WhitelabelQuotas", whitelabelQuota);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<WhitelabelQuotaDTO>>();
        }

        public async Task<ResponseDTO> DeleteWhitelabelQuota(int wlOperatorId)
        {
            HttpResponseMessage response = await client.DeleteAsync($"{baseUrl}/api/WhitelabelQuotas/{wlOperatorId}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
