/*
 * Fetches the product list of one operator from the reseller API and returns the deserialized
 * response envelope.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using CashReseller.Contracts.DTOs;
using CommonDTO;
using Microsoft.Extensions.Configuration;

namespace Reseller.Repositories
{
    public class ProductRepository : IProductRepository
    {
        private readonly string apiUrl;
        private readonly HttpClient httpClient;

        public ProductRepository(HttpClient httpClient, IConfiguration configuration)
        {
            apiUrl = configuration["ResellerAPI"];
            this.httpClient = httpClient;
        }

        public async Task<ResponseDTO<List<ProductDTO>>> GetProducts(int wlOperatorId)
        {
            // Joined with no separator, so for operator 4 a base ending in a slash yields its
            // Products/4 route.
            var url = $"{apiUrl}Products/{wlOperatorId}";
            var resposne = await httpClient.GetAsync(url);
            // The status code is not inspected; any body returned is read as this envelope type.
            var result = await resposne.Content.ReadFromJsonAsync<ResponseDTO<List<ProductDTO>>>();

            return result;
        }
    }
}
