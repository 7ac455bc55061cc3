/*
 * Performs create, read, update and delete calls for order types against the service named by the
 * "OrderUrl" setting. Each method builds an HttpRequestMessage by hand, sends it through the
 * injected HttpClient and applies one rule. A 401 or 403 yields a local error ResponseDTO whose
 * message names the operation, and every other status is read back as the service's own
 * ResponseDTO. Reads and deletes are keyed by wlOperatorId, with id picking one order type. Create
 * and update send the whole DTO as a JSON body and share one route.
 */
using ApiClients.OrderAPI;
using Butterfly.Contracts.DTOs;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace ApiClients.OrderAPI
{
    public class OrderTypeClient : IOrderTypeClient
    {
        private readonly HttpClient httpClient;
        private readonly string apiUrl;
        public OrderTypeClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            // Uses the same "OrderUrl" setting as OrderClient, so both talk to the same service
            // root.
            this.apiUrl = configuration["OrderUrl"];
        }

        public async Task<ResponseDTO<List<OrderTypeDTO>>> GetOrderTypes(int wlOperatorId)
        {
            // For example, wlOperatorId 5 gives {OrderUrl}/api/OrderTypes/5; GetOrderType and
            // DeleteOrderType add the id as one more segment.
            string requestUri = $"{apiUrl}/api/OrderTypes/{wlOperatorId}";

            var message = new HttpRequestMessage(HttpMethod.Get, requestUri);

            var response = await httpClient.SendAsync(message);

            // 401 and 403 are turned into a local error response, as in OrderClient, since their
            // body may not be a ResponseDTO.
            if (response.StatusCode == HttpStatusCode.Unauthorized ||
                response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<OrderTypeDTO>>(new ErrorDTO((int)response.StatusCode, "You do not have access to get order types"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<OrderTypeDTO>>>();
        }

        public async Task<ResponseDTO<OrderTypeDTO>> GetOrderType(int wlOperatorId, int id)
        {
            string requestUri = $"{apiUrl}/api/OrderTypes/{wlOperatorId}/{id}";

            var message = new HttpRequestMessage(HttpMethod.Get, requestUri);

            var response = await httpClient.SendAsync(message);

            if (response.StatusCode == HttpStatusCode.Unauthorized ||
                response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<OrderTypeDTO>(new ErrorDTO((int)response.StatusCode, "You do not have access to get order type"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<OrderTypeDTO>>();
        }

        public async Task<ResponseDTO<OrderTypeDTO>> CreateOrderType(OrderTypeDTO newOrderType)
        {
            // JsonSerializer with default options writes property names exactly as declared in
            // OrderTypeDTO, without camel-casing.
            string myContent = JsonSerializer.Serialize(newOrderType);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            // ByteArrayContent sets no media type of its own, so the JSON content type is added
            // here for the service to read the body as JSON.
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // CreateOrderType and UpdateOrderType share this route; only the HTTP method, POST or
            // PUT, tells them apart.
            string requestUri = apiUrl + "/api/OrderTypes";

            var message = new HttpRequestMessage(HttpMethod.Post, requestUri);

            message.Content = byteContent;

            var response = await httpClient.SendAsync(message);

            if (response.StatusCode == HttpStatusCode.Unauthorized ||
                response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<OrderTypeDTO>(new ErrorDTO((int)response.StatusCode, "You do not have access to create order type"));
            }

                return  await response.Content.ReadFromJsonAsync<ResponseDTO<OrderTypeDTO>>();


        }

        public async Task<ResponseDTO<OrderTypeDTO>> UpdateOrderType(OrderTypeDTO updatedOrderType)
        {
            string myContent = JsonSerializer.Serialize(updatedOrderType);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // No id is in this route, unlike the single-item GET and DELETE routes, so the order
            // type being changed is identified only by what the serialized DTO carries.
            string requestUri = apiUrl + "/api/OrderTypes";

            var message = new HttpRequestMessage(HttpMethod.Put, requestUri);

            message.Content = byteContent;

            var response = await httpClient.SendAsync(message);

            if (response.StatusCode == HttpStatusCode.Unauthorized ||
                response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<OrderTypeDTO>(new ErrorDTO((int)response.StatusCode, "You do not have access to update order type"));
            }

                return await response.Content.ReadFromJsonAsync<ResponseDTO<OrderTypeDTO>>();


        }

        /// <summary>
        /// Reads back the non-generic ResponseDTO, since a delete returns no order type. It uses
        /// the same route as GetOrderType, e.g. {OrderUrl}/api/OrderTypes/5/9.
        /// </summary>
        public async Task<ResponseDTO> DeleteOrderType(int wlOperatorId, int id)
        {
            string requestUri = $"{apiUrl}/api/OrderTypes/{wlOperatorId}/{id}";

            var message = new HttpRequestMessage(HttpMethod.Delete, requestUri);

            var response = await httpClient.SendAsync(message);

            if (response.StatusCode == HttpStatusCode.Unauthorized ||
                response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, "You do not have access to delete order type"));
            }

                return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
