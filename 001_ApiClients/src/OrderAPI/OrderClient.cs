/*
 * Reads orders from the service whose root comes from the "OrderUrl" setting, through the injected
 * HttpClient. Both methods send a GET and turn a 401 or 403 into a locally built error ResponseDTO
 * carrying that status code. Any other status, including other failures, is deserialized as the
 * service's own ResponseDTO and returned as is.
 */
using ApiClients.OrderAPI;
using Butterfly.Contracts.DTOs;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.OrderAPI
{
    public class OrderClient : IOrderClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;
        public OrderClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // The value is captured once here, so later changes to the setting are not seen by
            // this instance.
            this.baseUrl = configuration["OrderUrl"];
        }

        public async Task<ResponseDTO<List<OrderDTO>>> GetOrders(int companyId)
        {
            var response = await client.GetAsync($"{baseUrl}/api/Orders/{companyId}");

            if (response.StatusCode == HttpStatusCode.Unauthorized ||
                response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<OrderDTO>>(new ErrorDTO((int)response.StatusCode, "You do not have access to get order"));
            }
            else
            {
                return await response.Content.ReadFromJsonAsync<ResponseDTO<List<OrderDTO>>>();
            }
        }

        public async Task<ResponseDTO<OrderDTO>> GetOrder(int orderId)
        {
            // The "single" segment keeps this route apart from the company list route above, e.g.
            // order 42 goes to {OrderUrl}/api/Orders/single/42.
            var response = await client.GetAsync($"{baseUrl}/api/Orders/single/{orderId}");

            if (response.StatusCode == HttpStatusCode.Unauthorized ||
                 response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<OrderDTO>(new ErrorDTO((int)response.StatusCode, "You do not have access to get order"));
            }
            else
            {
                return await response.Content.ReadFromJsonAsync<ResponseDTO<OrderDTO>>();
            }
        }
    }
}
