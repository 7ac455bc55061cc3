/*
 * Lists and creates orders on the Economic service for an operator, company and order id, reading
 * each reply as JSON into a ResponseDTO.
 */
using CommonDTO;
using Economic.ThirdPartyModels.Models;
using Microsoft.Extensions.Configuration;
using System.Net.Http.Json;

namespace ApiClients.EconomicAPI
{
    public class EconomicOrderClient : IEconomicOrderClient
    {
        private readonly HttpClient client;

        private readonly string apiUrl;

        public EconomicOrderClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["EconomicAPI"];
        }

        public async Task<ResponseDTO<List<EconomicOrder>?>> GetOrders(int wlOperatorId, int companyId, int orderId)
        {
            // This uses the same route as CreateOrder; only the GET verb makes it a read.
            var response = await client.GetAsync($"{apiUrl}Orders/{wlOperatorId}/{companyId}/{orderId}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<EconomicOrder>?>>();
        }

        public async Task<ResponseDTO<EconomicOrder?>> CreateOrder(int wlOperatorId, int companyId, int orderId)
        {
            // This is a POST with no content, so the path identifiers define the order to create;
            // the status code is not checked before the body is read.
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, $"{apiUrl}Orders/{wlOperatorId}/{companyId}/{orderId}");
          
            HttpResponseMessage response = await client.SendAsync(request);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<EconomicOrder?>>();
        }
    }
}
