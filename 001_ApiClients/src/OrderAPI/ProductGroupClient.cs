/*
 * Performs create, read, update and delete calls for product groups against the service named by
 * the "OrderUrl" setting. Routes and request shapes follow the order type client: hand-built
 * HttpRequestMessages, with JSON bodies for create and update. This client has no 401 or 403
 * branch, so every response body is deserialized as the service's ResponseDTO and returned,
 * whatever the status.
 */
using ApiClients.OrderAPI;
using Butterfly.Contracts.DTOs;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace ApiClients.OrderAPI
{
    public class ProductGroupClient : IProductGroupClient
    {
        private readonly HttpClient httpClient;
        private readonly string apiUrl;
        public ProductGroupClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            this.apiUrl = configuration["OrderUrl"];
        }

        public async Task<ResponseDTO<List<ProductGroupDTO>>> GetProductGroups(int wlOperatorId)
        {
            // For example, wlOperatorId 5 gives {OrderUrl}/api/ProductGroups/5, and
            // GetProductGroup adds the id, as in /api/ProductGroups/5/2.
            string requestUri = $"{apiUrl}/api/ProductGroups/{wlOperatorId}";

            var message = new HttpRequestMessage(HttpMethod.Get, requestUri);

            var response = await httpClient.SendAsync(message);

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<ProductGroupDTO>>>();
        }

        public async Task<ResponseDTO<ProductGroupDTO>> GetProductGroup(int wlOperatorId, int id)
        {
            string requestUri = $"{apiUrl}/api/ProductGroups/{wlOperatorId}/{id}";

            var message = new HttpRequestMessage(HttpMethod.Get, requestUri);

            var response = await httpClient.SendAsync(message);

            return await response.Content.ReadFromJsonAsync<ResponseDTO<ProductGroupDTO>>();
        }

        public async Task<ResponseDTO<ProductGroupDTO>> CreateProductGroup(ProductGroupDTO newGroup)
        {
            // Default JsonSerializer options keep property names in their declared casing. The
            // UTF-8 bytes get an explicit application/json content type, which ByteArrayContent
            // does not set by itself.
            string myContent = JsonSerializer.Serialize(newGroup);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            string requestUri = apiUrl + "/api/ProductGroups";

            var message = new HttpRequestMessage(HttpMethod.Post, requestUri);

            message.Content = byteContent;

            var response = await httpClient.SendAsync(message);

                return  await response.Content.ReadFromJsonAsync<ResponseDTO<ProductGroupDTO>>();


        }

        public async Task<ResponseDTO<ProductGroupDTO>> UpdateProductGroup(ProductGroupDTO updatedGroup)
        {
            string myContent = JsonSerializer.Serialize(updatedGroup);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // Same route as CreateProductGroup; PUT instead of POST selects the update, and the
            // group is identified only by the serialized DTO.
            string requestUri = apiUrl + "/api/ProductGroups";

            var message = new HttpRequestMessage(HttpMethod.Put, requestUri);

            message.Content = byteContent;

            var response = await httpClient.SendAsync(message);

                return await response.Content.ReadFromJsonAsync<ResponseDTO<ProductGroupDTO>>();


        }

        public async Task<ResponseDTO> DeleteProductGroup(int wlOperatorId, int id)
        {
            // Uses the single-item route of GetProductGroup with DELETE and reads back the
            // non-generic ResponseDTO, since no group is returned.
            string requestUri = $"{apiUrl}/api/ProductGroups/{wlOperatorId}/{id}";

            var message = new HttpRequestMessage(HttpMethod.Delete, requestUri);

            var response = await httpClient.SendAsync(message);

                return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
