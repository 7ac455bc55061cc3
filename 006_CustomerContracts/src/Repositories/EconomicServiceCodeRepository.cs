/*
 * Lists, creates, updates and removes economic service codes for a whitelabel operator over the
 * api/EconomicServiceCodes routes of the ContractRatingUrl service. Every call builds an
 * HttpRequestMessage and sends it with SendAsync; create and update attach the code as UTF-8 JSON
 * from System.Text.Json. All methods parse the response body as a ResponseDTO whatever the status
 * code.
 */
using CommonDTO;
using ContractRating.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Threading.Tasks;

namespace CustomerContracts.Repositories
{
    public class EconomicServiceCodeRepository : IEconomicServiceCodeRepository
    {
        private readonly HttpClient client;

        private readonly string apiUrl;

        public EconomicServiceCodeRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["ContractRatingUrl"];
        }

        public async Task<ResponseDTO<List<EconomicServiceCodeDTO>>> GetServiceCodes(int wlOpeatorId)
        {
            // The operator id is the only route parameter, for example api/EconomicServiceCodes/3.
            var request = new HttpRequestMessage(HttpMethod.Get, $"{apiUrl}api/EconomicServiceCodes/{wlOpeatorId}");
            var response = await client.SendAsync(request);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<EconomicServiceCodeDTO>>>();
        }

        public async Task<ResponseDTO<EconomicServiceCodeDTO>> CreateServiceCode(EconomicServiceCodeDTO serviceCode)
        {
            // Create POSTs and update PUTs to the same collection route with no id in it, so the
            // code's identity travels only in the JSON body.
            var request = new HttpRequestMessage(HttpMethod.Post, $"{apiUrl}api/EconomicServiceCodes/");
            var myContent = JsonSerializer.Serialize(serviceCode);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            request.Content = byteContent;
            var response = await client.SendAsync(request);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<EconomicServiceCodeDTO>>();
        }

        public async Task<ResponseDTO<EconomicServiceCodeDTO>> UpdateServiceCode(EconomicServiceCodeDTO serviceCode)
        {
            var request = new HttpRequestMessage(HttpMethod.Put, $"{apiUrl}api/EconomicServiceCodes/");
            var myContent = JsonSerializer.Serialize(serviceCode);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            request.Content = byteContent;
            var response = await client.SendAsync(request);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<EconomicServiceCodeDTO>>();
        }

        public async Task<ResponseDTO> RemoveServiceCode(int wlOpeatorId, int id)
        {
            // Removal names both the operator and the code id in the route, for example
            // api/EconomicServiceCodes/3/17.
            var request = new HttpRequestMessage(HttpMethod.Delete, $"{apiUrl}api/EconomicServiceCodes/{wlOpeatorId}/{id}");
            var response = await client.SendAsync(request);
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
