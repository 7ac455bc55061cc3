/*
 * Lists, reads, creates, updates and deletes the sale prices of one operator on the sale-prices
 * service, all under the base URL built in the constructor. The two list methods can narrow their
 * results with a Filter, which is serialized to JSON and carried in the query string. Create and
 * update send the DTO as a JSON body by POST and PUT to the same operator path. Every method turns
 * 401 or 403 into a local error envelope with a message for that action, and otherwise
 * deserializes the response body.
 */
using ApiClients.SalePricesAPI.Interfaces;
using CommonDTO;
using FilterTool.Models;
using Microsoft.Extensions.Configuration;
using SalesPricesSystem.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.SalePricesAPI
{
    public class SalePriceClient : ISalePriceClient
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public SalePriceClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.apiUrl = configuration["jalvanoGatewayUrl"] + "/saleprices";
        }

        /// <summary>
        /// A null filter sends no query string at all. A non-null filter is the only query
        /// parameter, so it starts with '?'.
        /// </summary>
        public async Task<ResponseDTO<List<SalePriceDTO>>> GetSalePrices(int wlOperatorId, Filter filter)
        {
            string requestUrl = $"{apiUrl}/v1/SalePrices/{wlOperatorId}";
            if (filter != null)
            {
                // The filter JSON is URL escaped before it is put into the query.
                string filterString = System.Text.Json.JsonSerializer.Serialize(filter);
                // The filter is serialized with the default JsonSerializer options, so its
                // property names keep the C# casing of the Filter type.
                requestUrl = $"{requestUrl}?filter={Uri.EscapeDataString(filterString)}";
            }
            var response = await client.GetAsync(requestUrl);
            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<List<SalePriceDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get sale prices"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<SalePriceDTO>>>();
        }

        /// <summary>
        /// currentTime is formatted as a date only, so the time of day never reaches the service.
        /// The filter is joined with '&amp;' because currentTime has already opened the query.
        /// </summary>
        public async Task<ResponseDTO<List<SalePriceDTO>>> GetActiveSalePrices(int wlOperatorId, DateTime currentTime, Filter filter)
        {
            string requestUrl = $"{apiUrl}/v1/SalePrices/{wlOperatorId}/Active?currentTime={currentTime:yyyy-MM-dd}";
            if (filter != null)
            {
                string filterString = System.Text.Json.JsonSerializer.Serialize(filter);
                requestUrl = $"{requestUrl}&filter={Uri.EscapeDataString(filterString)}";
            }
            var response = await client.GetAsync(requestUrl);
            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<List<SalePriceDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get active sale prices"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<SalePriceDTO>>>();
        }

        public async Task<ResponseDTO<SalePriceDTO>> GetSalePrice(int wlOperatorId, int id)
        {
            // Reads one sale price by operator and id. Whatever the service answers for an unknown
            // id is deserialized like any other response that is not 401 or 403.
            var response = await client.GetAsync($"{apiUrl}/v1/SalePrices/{wlOperatorId}/{id}");
            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<SalePriceDTO>(new ErrorDTO((int)response.StatusCode, "No access to get sale price"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<SalePriceDTO>>();
        }

        public async Task<ResponseDTO<SalePriceDTO>> CreateSalePrice(int wlOperatorId, SalePriceDTO dto)
        {
            // PostAsJsonAsync serializes the DTO with the web defaults of System.Net.Http.Json,
            // which use camelCase names, unlike the filter serialization above.
            var response = await client.PostAsJsonAsync($"{apiUrl}/v1/SalePrices/{wlOperatorId}", dto);
            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<SalePriceDTO>(new ErrorDTO((int)response.StatusCode, "No access to create sale price"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<SalePriceDTO>>();
        }

        public async Task<ResponseDTO<SalePriceDTO>> UpdateSalePrice(int wlOperatorId, SalePriceDTO dto)
        {
            // Unlike get and delete, this PUT URL carries no id, so the price to update is
            // identified only by the DTO body.
            var response = await client.PutAsJsonAsync($"{apiUrl}/v1/SalePrices/{wlOperatorId}", dto);
            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<SalePriceDTO>(new ErrorDTO((int)response.StatusCode, "No access to update sale price"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<SalePriceDTO>>();
        }

        /// <summary>
        /// Returns the non-generic ResponseDTO, the same envelope type that is built locally for
        /// 401 and 403.
        /// </summary>
        public async Task<ResponseDTO> DeleteSalePrice(int wlOperatorId, int id)
        {
            var response = await client.DeleteAsync($"{apiUrl}/v1/SalePrices/{wlOperatorId}/{id}");
            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, "No access to delete sale price"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
