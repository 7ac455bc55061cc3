/*
 * Reads reseller data for one operator ID from the gateway's integration endpoints: a customer
 * record with integration values and a fuller profile. Both calls share the same pattern. A 401 or
 * 403 becomes a local ErrorDTO carrying the status code, and any other response body is
 * deserialized into the typed ResponseDTO.
 */
using ApiClients.VelroRaAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using VelroRaSystem.Contracts.DTOs;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.VelroRaAPI
{
    public class IntegrationClient : IIntegrationClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public IntegrationClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["ipofficeGatewayUrl"] + "/integrations/velrora";
        }


        /// <summary>
        /// Get reseller customer with integration values
        /// </summary>
        /// <param name="wlOperatorId"></param>
        /// <returns></returns>
        public async Task<ResponseDTO<IntegrationCustomerDTO>> GetResellerCustomer(int wlOperatorId)
        {
            // For operator 7 this requests {baseUrl}/v1/Integrations/resellers/7. The segment is
            // capitalised here and lowercase in the profile call below, and both go out exactly as
            // written.
            var response = await client.GetAsync($"{baseUrl}/v1/Integrations/resellers/{wlOperatorId}");
            // A 404 or 500 falls through to deserialization, where a body that is not valid JSON
            // throws from ReadFromJsonAsync.
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<IntegrationCustomerDTO>(new ErrorDTO((int)response.StatusCode, "No access to get customer info"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<IntegrationCustomerDTO>>();
        }

        /// <summary>
        /// Get reseller profile with all information
        /// </summary>
        /// <param name="wlOperatorId"></param>
        /// <returns></returns>
        public async Task<ResponseDTO<IntegrationResellerProfileDTO>> GetResellerProfile(int wlOperatorId)
        {
            // Appends /profile to the reseller path, e.g.
            // {baseUrl}/v1/integrations/resellers/7/profile.
            var response = await client.GetAsync($"{baseUrl}/v1/integrations/resellers/{wlOperatorId}/profile");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<IntegrationResellerProfileDTO>(new ErrorDTO((int)response.StatusCode, "No access to get customer profile"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<IntegrationResellerProfileDTO>>();
        }
    }
}
