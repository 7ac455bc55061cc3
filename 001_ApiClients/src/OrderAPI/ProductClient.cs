/*
 * Reads products from the service named by the "OrderUrl" setting, either all products for a
 * wlOperatorId or those matching an EAN. Neither method checks the status code, unlike the order
 * and order type clients. A 401 or 403 reply therefore reaches the caller only through whatever
 * its body deserializes to.
 */
using ApiClients.OrderAPI;
using Butterfly.Contracts.DTOs;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;

namespace ApiClients.OrderAPI
{
    public class ProductClient : IProductClient
    {
        private readonly HttpClient httpClient;
        private readonly string apiUrl;
        public ProductClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            this.apiUrl = configuration["OrderUrl"];
        }

        public async Task<ResponseDTO<List<ProductDTO>>> GetProducts(int wlOperatorId)
        {
            string requestUri = $"{apiUrl}/api/Product/{wlOperatorId}";

            var message = new HttpRequestMessage(HttpMethod.Get, requestUri);

            var response = await httpClient.SendAsync(message);

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<ProductDTO>>>();
        }

        public async Task<ResponseDTO<List<ProductDTO>>> GetProductsByEAN(int wlOperatorId, string ean)
        {
            // For example, wlOperatorId 3 and ean "123" give
            // {OrderUrl}/api/Product/GetProductsByEan/3/123.
            string requestUri = $"{apiUrl}/api/Product/GetProductsByEan/{wlOperatorId}/{ean}";

            var message = new HttpRequestMessage(HttpMethod.Get, requestUri);

            var response = await httpClient.SendAsync(message);

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<ProductDTO>>>();
        }
    }
}
