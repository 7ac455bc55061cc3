/*
 * Manages the gateway's product mappings to CloudFactory for one operator id. Listing can be
 * narrowed by an optional Filter, which is serialized to JSON and passed as a single escaped query
 * parameter. Create and update send the mapping as a JSON body to the collection route, and delete
 * addresses one mapping by id. As in the other CloudFactory clients, a 401 or 403 is turned into a
 * local error envelope. Any other response body is deserialized as the gateway's envelope.
 */
using ApiClients.CloudFactoryAPI.Interfaces;
using CloudFactorySystem.Contracts.DTOs;
using CommonDTO;
using FilterTool.Models;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;

namespace ApiClients.CloudFactoryAPI
{
    public class ProductCloudFactoryMappingClient : IProductCloudFactoryMappingClient
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public ProductCloudFactoryMappingClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["jalvanoGatewayUrl"] + "/integrations/cloudfactory";
        }

        /// <summary>
        /// With a null filter the bare collection URL is sent, so the server receives no filter
        /// parameter at all.
        /// </summary>
        public async Task<ResponseDTO<List<ProductCloudFactoryMappingDTO>>> GetProductCloudFactoryMappings(int wlOperatorId, Filter filter = null)
        {
            string requestUrl = $"{apiUrl}/v1/ProductMappings/{wlOperatorId}";

            if (filter != null)
            {
                // System.Text.Json with default options writes the filter's public properties
                // under their C# names.
                var filterString = JsonSerializer.Serialize(filter);
                // Escaping is needed because the JSON holds braces, quotes and colons. A filter
                // serialized as {"A":1} is sent as ?filter=%7B%22A%22%3A1%7D.
                requestUrl = $"{requestUrl}?filter={Uri.EscapeDataString(filterString)}";
            }

            var response = await client.GetAsync(requestUrl);

            // Only these two statuses are intercepted; every other response body is deserialized
            // as the list envelope.
            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<List<ProductCloudFactoryMappingDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get product mappings"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<ProductCloudFactoryMappingDTO>>>(); ;
        }

        public async Task<ResponseDTO<ProductCloudFactoryMappingDTO>> CreateProductCloudFactoryMapping(int wlOperatorId, ProductCloudFactoryMappingDTO productCloudFactoryMapping)
        {
            // Create posts to the operator's collection route with the mapping as the JSON body.
            var response = await client.PostAsJsonAsync($"{apiUrl}/v1/ProductMappings/{wlOperatorId}", productCloudFactoryMapping);

            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<ProductCloudFactoryMappingDTO>(new ErrorDTO((int)response.StatusCode, "No access to create product mappings"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<ProductCloudFactoryMappingDTO>>(); ;
        }

        public async Task<ResponseDTO<ProductCloudFactoryMappingDTO>> UpdateProductCloudFactoryMapping(int wlOperatorId, ProductCloudFactoryMappingDTO productCloudFactoryMapping)
        {
            // PUT goes to the collection route, so the mapping being changed is identified only by
            // the body.
            var response = await client.PutAsJsonAsync($"{apiUrl}/v1/ProductMappings/{wlOperatorId}", productCloudFactoryMapping);

            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<ProductCloudFactoryMappingDTO>(new ErrorDTO((int)response.StatusCode, "No access to update product mappings"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<ProductCloudFactoryMappingDTO>>(); ;
        }

        public async Task<ResponseDTO> DeleteProductCloudFactoryMapping(int wlOperatorId, int id)
        {
            // Unlike create and update, delete puts the mapping id in the path. Operator 7 and id
            // 15 give .../v1/ProductMappings/7/15.
            var response = await client.DeleteAsync($"{apiUrl}/v1/ProductMappings/{wlOperatorId}/{id}");

            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, "No access to delete product mappings"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
