/*
 * Creates, reads, updates and deletes one company's SMS quota under an operator id on the SMS
 * gateway. Read and delete also put the company id in the path. Each method sends one request with
 * the shared HttpClient and deserializes the reply body as a ResponseDTO without looking at the
 * HTTP status code, so an error reply is parsed the same way as a success.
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
    public class CompanyQuotaClient : ICompanyQuotaClient
    {
        readonly HttpClient client;
        readonly string baseUrl;
        public CompanyQuotaClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // If the configuration entry is missing, the indexer yields null. Null interpolates as
            // empty text, so the URLs then begin with /api/CompanyQuotas.
            baseUrl = configuration["SMSGateway"];
        }
        public async Task<ResponseDTO<CompanyQuotaDTO>> GetCompanyQuota(int wlOperatorId, int companyId)
        {
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/api/CompanyQuotas/{wlOperatorId}/{companyId}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<CompanyQuotaDTO>>();
        }

        public async Task<ResponseDTO<CompanyQuotaDTO>> CreateCompanyQuota(int wlOperatorId, CompanyQuotaDTO companyQuota)
        {
            // Create and update use the same path, carrying only the operator id, and send the
            // quota as the JSON body.
            HttpResponseMessage response = await client.PostAsJsonAsync($"{baseUrl}/api/CompanyQuotas/{wlOperatorId}", companyQuota);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<CompanyQuotaDTO>>();
        }

        public async Task<ResponseDTO<CompanyQuotaDTO>> UpdateCompanyQuota(int wlOperatorId, CompanyQuotaDTO companyQuota)
        {
            HttpResponseMessage response = await client.PutAsJsonAsync($"{baseUrl}/api/CompanyQuotas/{wlOperatorId}", companyQuota);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<CompanyQuotaDTO>>();
        }

        public async Task<ResponseDTO> DeleteCompanyQuota(int wlOperatorId, int companyId)
        {
            HttpResponseMessage response = await client.DeleteAsync($"{baseUrl}/api/CompanyQuotas/{wlOperatorId}/{companyId}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
