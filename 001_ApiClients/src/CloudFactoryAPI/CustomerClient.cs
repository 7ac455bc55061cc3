/*
 * Reads customer and subscription data from the gateway's CloudFactory customer routes; nothing
 * here writes. The three GetCustomerSubscriptions overloads take no operator id, an operator id,
 * then an operator plus a company id, and each forwards showAll as a query flag. Every call
 * follows the pattern of the sibling clients: one GET, a local error envelope for 401 or 403, and
 * otherwise the body deserialized as a list envelope.
 */
using ApiClients.CloudFactoryAPI.Interfaces;
using CloudFactorySystem.Contracts.DTOs;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.CloudFactoryAPI
{
    public class CustomerClient : ICustomerClient
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public CustomerClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["jalvanoGatewayUrl"] + "/integrations/cloudfactory";
        }

        public async Task<ResponseDTO<List<CustomerDTO>>> GetCustomers(int wlOperatorId)
        {
            // Operator 7 requests .../integrations/cloudfactory/v1/Customers/7.
            var response = await client.GetAsync($"{apiUrl}/v1/Customers/{wlOperatorId}");

            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<List<CustomerDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get customers"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CustomerDTO>>>();
        }

        /// <summary>
        /// Interpolating the bool yields True or False, so the default call requests
        /// .../v1/Customers/subscriptions?showAll=False.
        /// </summary>
        public async Task<ResponseDTO<List<CustomerSubscriptionDTO>>> GetCustomerSubscriptions(bool showAll = false)
        {
            var response = await client.GetAsync($"{apiUrl}/v1/Customers/subscriptions?showAll={showAll}");

            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<List<CustomerSubscriptionDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get customer subscriptions"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CustomerSubscriptionDTO>>>();
        }

        /// <summary>
        /// A single int argument binds to this overload, not the bool one. Operator 7 with showAll
        /// true gives .../v1/Customers/7/subscriptions?showAll=True.
        /// </summary>
        public async Task<ResponseDTO<List<CustomerSubscriptionDTO>>> GetCustomerSubscriptions(int wlOperatorId, bool showAll = false)
        {
            var response = await client.GetAsync($"{apiUrl}/v1/Customers/{wlOperatorId}/subscriptions?showAll={showAll}");

            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<List<CustomerSubscriptionDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get customer subscriptions"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CustomerSubscriptionDTO>>>();
        }

        /// <summary>
        /// The company id follows the subscriptions segment. Operator 7 and company 42 give
        /// .../v1/Customers/7/subscriptions/42?showAll=False.
        /// </summary>
        public async Task<ResponseDTO<List<CustomerSubscriptionDTO>>> GetCustomerSubscriptions(int wlOperatorId, int companyId, bool showAll = false)
        {
            var response = await client.GetAsync($"{apiUrl}/v1/Customers/{wlOperatorId}/subscriptions/{companyId}?showAll={showAll}");

            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<List<CustomerSubscriptionDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get customer subscriptions"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CustomerSubscriptionDTO>>>();
        }
    }
}
