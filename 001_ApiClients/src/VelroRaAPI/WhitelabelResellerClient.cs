/*
 * Reads, creates, updates and deletes the whitelabel reseller record tied to one operator, with
 * wlOperatorId as the only key in every route. Create and update send the given
 * WhitelabelResellerDTO as JSON, using POST and PUT respectively, to the same URL that get and
 * delete use. Replies of 401 and 403 become a local ErrorDTO carrying the status code, and
 * anything else is parsed as the gateway's ResponseDTO.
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
    public class WhitelabelResellerClient : IWhitelabelResellerClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public WhitelabelResellerClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // The path prefix matches the other integration clients, so the same gateway key must
            // be configured.
            baseUrl = configuration["jalvanoGatewayUrl"] + "/integrations/velrora";
        }

        /// <summary>
        /// There is no company id here, so one operator id addresses a single reseller record.
        /// </summary>
        public async Task<ResponseDTO<WhitelabelResellerDTO>> GetWhitelabelReseller(int wlOperatorId)
        {
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/" +
                $"v1/whitelabelresellers/{wlOperatorId}");

            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<WhitelabelResellerDTO>(new ErrorDTO((int)response.StatusCode, "No access to get whitelabel reseller"));
            }

            // A failure other than 401 or 403 is not filtered and is deserialised like a success.
            return await response.Content.ReadFromJsonAsync<ResponseDTO<WhitelabelResellerDTO>>();
        }

        public async Task<ResponseDTO<WhitelabelResellerDTO>> CreateWhitelabelReseller(int wlOperatorId, WhitelabelResellerDTO whitelabelReseller)
        {
            HttpResponseMessage response = await client.PostAsJsonAsync($"{baseUrl}/" +
                $"v1/whitelabelresellers/{wlOperatorId}", whitelabelReseller);

            // A refused create returns the error without reading the reply body.
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<WhitelabelResellerDTO>(new ErrorDTO((int)response.StatusCode, "No access to create whitelabel reseller"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<WhitelabelResellerDTO>>();
        }

        public async Task<ResponseDTO<WhitelabelResellerDTO>> UpdateWhitelabelReseller(int wlOperatorId, WhitelabelResellerDTO whitelabelReseller)
        {
            // Update sends the full DTO with PUT, while create uses POST on this identical URL.
            HttpResponseMessage response = await client.PutAsJsonAsync($"{baseUrl}/" +
                $"v1/whitelabelresellers/{wlOperatorId}", whitelabelReseller);

            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<WhitelabelResellerDTO>(new ErrorDTO((int)response.StatusCode, "No access to update whitelabel reseller"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<WhitelabelResellerDTO>>();
        }

        public async Task<ResponseDTO> DeleteWhitelabelReseller(int wlOperatorId)
        {
            // DELETE has no body, and the result is the non-generic ResponseDTO, so no reseller
            // data is returned.
            HttpResponseMessage response = await client.DeleteAsync($"{baseUrl}/" +
                $"v1/whitelabelresellers/{wlOperatorId}");

            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, "No access to delete whitelabel reseller"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
