/*
 * Manages whitelabel tenant records on the leads service, reached through the gateway: get,
 * create, update and delete. Each method maps 401 and 403 to a ResponseDTO that holds an ErrorDTO
 * with that status code and a fixed message. Every other status is deserialized from the body, so
 * other errors must arrive as a ResponseDTO.
 */
using ApiClients.LeadAPI.Interfaces;
using CommonDTO;
using LeadSystem.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.LeadAPI
{
    public class WhitelabelTenantClient : IWhitelabelTenantClient
    {
        readonly HttpClient client;
        private readonly string baseUrl;

        public WhitelabelTenantClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;

            // Appends "/leads" to the gateway base, so every route below sits under
            // gateway/leads/v1/WhitelabelTenants.
            this.baseUrl = configuration["ipofficeGatewayUrl"] + "/leads";
        }

        public async Task<ResponseDTO<WhitelabelTenantDTO>> GetWhitelabelTenant(int wlOperatorId)
        {
            var response = await client.GetAsync($"{baseUrl}/v1/WhitelabelTenants/{wlOperatorId}");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<WhitelabelTenantDTO>(new ErrorDTO((int)response.StatusCode, "No access to whitelabel tenant endpoint"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<WhitelabelTenantDTO>>();
        }

        public async Task<ResponseDTO<WhitelabelTenantDTO>> CreateWhitelabelTenant(WhitelabelTenantDTO whitelabelTenant)
        {
            // Create and update use the same route with a trailing slash and differ only by verb.
            // The body identifies the tenant.
            var response = await client.PostAsJsonAsync(baseUrl + "/v1/WhitelabelTenants/", whitelabelTenant);
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<WhitelabelTenantDTO>(new ErrorDTO((int)response.StatusCode, "No access to whitelabel tenant endpoint"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<WhitelabelTenantDTO>>();
        }

        public async Task<ResponseDTO<WhitelabelTenantDTO>> UpdateWhitelabelTenant(WhitelabelTenantDTO whitelabelTenant)
        {
            var response = await client.PutAsJsonAsync(baseUrl + "/v1/WhitelabelTenants/", whitelabelTenant);
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<WhitelabelTenantDTO>(new ErrorDTO((int)response.StatusCode, "No access to whitelabel tenant endpoint"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<WhitelabelTenantDTO>>();
        }

        public async Task<ResponseDTO> DeleteWhitelabelTenant(int wlOperatorId)
        {
            // Get and delete name the tenant by operator ID in the route, for example
            // .../WhitelabelTenants/7.
            var response = await client.DeleteAsync($"{baseUrl}/v1/WhitelabelTenants/{wlOperatorId}");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                // The non-generic ResponseDTO is used here because no tenant data comes back.
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, "No access to whitelabel tenant endpoint"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
