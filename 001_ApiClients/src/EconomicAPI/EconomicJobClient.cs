/*
 * Starts and inspects economic jobs on the Economic service: creating a job header, creating an
 * order invoice, listing headers and starting a job for a period. Each reply is read with the
 * shared options field, which matches JSON property names case-insensitively.
 */
using CommonDTO;
using Economics.Contracts.DTOs;

using Microsoft.Extensions.Configuration;

using System.Net.Http.Json;
using System.Text.Json;


namespace ApiClients.EconomicAPI
{
    public class EconomicJobClient : IEconomicJobClient
    {
        private readonly HttpClient _client;
        private readonly string apiUrl;
        /// <summary>
        /// Passing these options replaces the web defaults that ReadFromJsonAsync would otherwise
        /// use; case-insensitive matching is kept, so camelCase replies still bind to the DTOs.
        /// </summary>
        private JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true
        };

        public EconomicJobClient(HttpClient client, IConfiguration configuration)
        {
            _client = client;
            apiUrl = configuration["EconomicAPI"];
        }


        public async Task<ResponseDTO<EconomicJobHeaderDTO?>> CreateEconomicHeader(int wlOperatorId, int companyId, int economicJobHeaderId)
        {
            // This is a POST with no body, and the three identifiers in the path carry the whole
            // request.
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post,
                $"{apiUrl}EconomicJob/{wlOperatorId}/{companyId}/{economicJobHeaderId}");

            HttpResponseMessage response = await _client.SendAsync(request);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<EconomicJobHeaderDTO>>(options);

        }

        public async Task<ResponseDTO> CreateOrderInvoice(int wlOperatorId, int companyId, int orderId)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post,
                $"{apiUrl}EconomicJob/createOrderInvoice/{wlOperatorId}/{companyId}/{orderId}");

            HttpResponseMessage response = await _client.SendAsync(request);
            return await response.Content.ReadFromJsonAsync<ResponseDTO>(options);
        }

        public async Task<ResponseDTO<List<EconomicJobHeaderDTO>>> GetEconomicJobHeaders(int wl)
        {
            var respnose = await _client.GetAsync($"{apiUrl}EconomicJob/{wl}");
            return await respnose.Content.ReadFromJsonAsync<ResponseDTO<List<EconomicJobHeaderDTO>>>(options);
        }


        public async Task<ResponseDTO> StartEconoimcJob(int wl,DateTime period)
        {
            // Starting a job is a GET, and the period is sent as year-month-day, so its time of
            // day is dropped.
            var response = await _client.GetAsync($"{apiUrl}EconomicJob/StartEconomicJob/{wl}?period={period.ToString("yyyy-MM-dd")}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO>(options);
        }
    }
}
