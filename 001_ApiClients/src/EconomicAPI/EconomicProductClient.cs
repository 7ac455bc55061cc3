/*
 * Reads and checks products on the Economic service: one product by number, all products for an
 * operator, verification of a list of product numbers, and a DELETE on the clearcache route.
 * Replies are read as JSON into ResponseDTO wrappers without checking the HTTP status.
 */
using CommonDTO;
using Economic.ThirdPartyModels.Models;
using Economics.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;

namespace ApiClients.EconomicAPI
{
    public class EconomicProductClient : IEconomicProductClient
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public EconomicProductClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["EconomicAPI"];
        }

        public async Task<ResponseDTO<ProductDTO?>> GetProduct(int wl, string productNumber)
        {
            // The product number is a string inserted into the path as is, so it must not contain
            // slashes or other reserved URL characters.
            var response = await client.GetAsync($"{apiUrl}Product/wl/{wl}/productNumber/{productNumber}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<ProductDTO?>>();
        }

        public async Task<ResponseDTO<List<EconomicProduct>?>> GetProducts(int wl)
        {
            var response = await client.GetAsync($"{apiUrl}Product/GetProducts/{wl}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<EconomicProduct>?>>();

        }

        public async Task<ResponseDTO<List<string>>> VerifyProductsInEconomic(int wlOperatorId, List<string> productNumbers)
        {
            // The list goes out as a plain JSON array of strings, and the reply is also read as a
            // list of strings.
            var myContent = JsonSerializer.Serialize(productNumbers);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            // ByteArrayContent has no media type, so application/json is set for the service to
            // read the array.
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var requestUri = $"{apiUrl}Product/VerifyProducts/wl/{wlOperatorId}";
            var request = new HttpRequestMessage(HttpMethod.Post, requestUri);
            request.Content = byteContent;

            var response = await client.SendAsync(request);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<string>>>();
        }

        public async Task<ResponseDTO> DeleteProductCache(int wlOperatorId)
        {
            var requestUri = $"{apiUrl}Product/clearcache/{wlOperatorId}";
            // This is a DELETE with no body, and the operator id in the path is its only input.
            var request = new HttpRequestMessage(HttpMethod.Delete, requestUri);

            var response = await client.SendAsync(request);
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
