/*
 * Wraps the gateway's customer endpoints as typed async calls, each building a URL under baseUrl,
 * sending one HTTP request and returning a ResponseDTO envelope. Every method follows the same
 * path: a 401 or 403 status becomes a locally built ErrorDTO that keeps that status code, and any
 * other status has its response body deserialized as the envelope. The injected HttpClient and the
 * base URL fixed in the constructor are the only state, so calls need no particular order.
 */
using ApiClients.VelroRaAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using VelroRaSystem.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.VelroRaAPI
{
    public class CustomerClient : ICustomerClient
    {
        private readonly HttpClient client;
        /// <summary>
        /// Built once in the constructor; every request URL in this class starts with it.
        /// </summary>
        private readonly string baseUrl;

        public CustomerClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // The gateway address comes from configuration and gets the integration prefix
            // appended. A missing key concatenates as empty, leaving the relative path
            // "/integrations/velrora", which then depends on the HttpClient's BaseAddress.
            baseUrl = configuration["ipofficeGatewayUrl"] + "/integrations/velrora";
        }

        /// <summary>
        /// Get all customers
        /// </summary>
        /// <param name="wlOperatorId"></param>
        /// <returns></returns>
        public async Task<ResponseDTO<List<CustomerDTO>>> GetCustomers(int wlOperatorId)
        {
            // Requests the customer list for one operator; for operator 7 the path is
            // {baseUrl}/v1/customers/7.
            var response = await client.GetAsync($"{baseUrl}/v1/customers/{wlOperatorId}");
            // Only authorization failures are intercepted. A 404 or 500 still reaches the
            // deserialization below, so the caller gets whatever envelope the server wrote, and a
            // body that is not valid JSON makes ReadFromJsonAsync throw instead of yielding an
            // error DTO.
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<CustomerDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get customers"));
            }

            // A response body of JSON null yields a null result rather than an envelope.
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CustomerDTO>>>();
        }

        /// <summary>
        /// Get customer
        /// </summary>
        /// <param name="wlOperatorId"></param>
        /// <param name="companyId"></param>
        /// <returns></returns>
        public async Task<ResponseDTO<CustomerDTO>> GetCustomer(int wlOperatorId, int companyId)
        {
            // Get, create, update, close and delete all use this same path and differ only by HTTP
            // verb; operator 7 and company 42 all hit {baseUrl}/v1/customers/7/42.
            var response = await client.GetAsync($"{baseUrl}/v1/customers/{wlOperatorId}/{companyId}");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<CustomerDTO>(new ErrorDTO((int)response.StatusCode, "No access to get customer"));
            }

            // This line is also reached on a 404, so a missing customer surfaces only through the
            // envelope the server sends.
            return await response.Content.ReadFromJsonAsync<ResponseDTO<CustomerDTO>>();
        }

        /// <summary>
        /// Create customer
        /// </summary>
        /// <param name="wlOperatorId"></param>
        /// <param name="companyId"></param>
        /// <returns></returns>
        public async Task<ResponseDTO<CustomerDTO>> CreateCustomer(int wlOperatorId, int companyId)
        {
            // The POST has no body; the two IDs in the path are all the request carries.
            var request = new HttpRequestMessage(HttpMethod.Post, $"{baseUrl}/v1/customers/{wlOperatorId}/{companyId}");
            var response = await client.SendAsync(request);
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<CustomerDTO>(new ErrorDTO((int)response.StatusCode, "No access to create customers"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<CustomerDTO>>();
        }

        /// <summary>
        /// Update customer
        /// </summary>
        /// <param name="wlOperatorId"></param>
        /// <param name="companyId"></param>
        /// <returns></returns>
        public async Task<ResponseDTO<CustomerDTO>> UpdateCustomer(int wlOperatorId, int companyId)
        {
            // Like create, this PUT carries no body, only the IDs in the path.
            var request = new HttpRequestMessage(HttpMethod.Put, $"{baseUrl}/v1/customers/{wlOperatorId}/{companyId}");
            var response = await client.SendAsync(request);
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<CustomerDTO>(new ErrorDTO((int)response.StatusCode, "No access to update customers"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<CustomerDTO>>();
        }

        /// <summary>
        /// Set customer close date
        /// </summary>
        /// <param name="wlOperatorId"></param>
        /// <param name="companyId"></param>
        /// <param name="closeDate"></param>
        /// <returns></returns>
        public async Task<ResponseDTO> SetCloseCustomer(int wlOperatorId, int companyId, DateTime? closeDate)
        {
            string url = $"{baseUrl}/v1/customers/{wlOperatorId}/{companyId}";
            // Only the date part is sent, as a four-digit year, two-digit month and two-digit day
            // joined by hyphens, so any time of day is dropped. A null date sends the request with
            // no query string at all.
            if (closeDate != null) url += "?closeDate=" + ((DateTime)closeDate).ToString("yyyy-MM-dd");
            // The PATCH verb is built from a string here rather than taken from a predefined
            // HttpMethod value.
            var request = new HttpRequestMessage(new HttpMethod("patch"), url);
            var response = await client.SendAsync(request);
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<CustomerDTO>(new ErrorDTO((int)response.StatusCode, "No access to update customers"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<CustomerDTO>>();
        }

        /// <summary>
        /// Delete customer
        /// </summary>
        /// <param name="wlOperatorId"></param>
        /// <param name="companyId"></param>
        /// <returns></returns>
        public async Task<ResponseDTO> DeleteCustomer(int wlOperatorId, int companyId)
        {
            // DeleteAsync sends no body, and the result is read as the envelope type that has no
            // data type parameter.
            var response = await client.DeleteAsync($"{baseUrl}/v1/customers/{wlOperatorId}/{companyId}");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, "No access to delete customer"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
