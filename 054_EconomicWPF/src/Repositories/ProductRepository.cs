using CommonDTO;
using Economics.Contracts.DTOs;
using Economics.Contracts.Enums;
using Microsoft.Extensions.Configuration;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace EconomicWPF.Repositories
{
    public class ProductRepository : IProductRepository
    {
        private readonly HttpClient client;
        private string apiUrl;
        public ProductRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // The base URL is expected to end with a slash, since the path is appended directly.
            this.apiUrl = configuration["EconomicAPI"];
        }

        public async Task<ResponseDTO<System.Collections.Generic.List<ProductDTO>>> GetProducts(int wlOperatorId, ProductSearch search)
        {
            // The search enum is sent as its integer value, e.g. ProductSearch.All becomes
            // productSearch=0 only if All is the first member.
            string url = $"{apiUrl}Product/ProductsCompared/wl/{wlOperatorId}?productSearch={(int)search}";

            // A failed status is answered as an error with its code, since its body need not be a
            // ResponseDTO (or JSON at all); otherwise the body is read as a ResponseDTO.
            var response = await this.client.GetAsync(url);
            if (!response.IsSuccessStatusCode)
                return new ResponseDTO<System.Collections.Generic.List<ProductDTO>>(new ErrorDTO((int)response.StatusCode, response.ReasonPhrase));
            return await response.Content.ReadFromJsonAsync<ResponseDTO<System.Collections.Generic.List<ProductDTO>>>();
        }

    }
}
