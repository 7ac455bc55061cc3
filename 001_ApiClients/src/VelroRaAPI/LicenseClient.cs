/*
 * Fetches the list of cancellation categories for one operator from the gateway and returns it in
 * the ResponseDTO envelope, turning only 401 and 403 into a local ErrorDTO.
 */
using ApiClients.VelroRaAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using VelroRaSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.VelroRaAPI
{
    public class LicenseClient : ILicenseClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public LicenseClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["ipofficeGatewayUrl"] + "/integrations/velrora";
        }


        public async Task<ResponseDTO<List<CancellationCategoryDTO>>> GetCancellationCategories(int wlOperatorId)
        {
            // For operator 7 the path is {baseUrl}/v1/Licenses/7/Cancellation/Categories. Statuses
            // other than 401 and 403, errors included, go to deserialization, which throws on a
            // body that is not valid JSON.
            var response = await client.GetAsync($"{baseUrl}/v1/Licenses/{wlOperatorId}/Cancellation/Categories");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<CancellationCategoryDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get Cancellation Categories"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CancellationCategoryDTO>>>();
        }

    }
}
