/*
 * Wraps the gateway's license endpoints for an operator's customers, covering a license from
 * listing and reading through creation, update, trial upgrade and deletion. Each call builds a
 * path under baseUrl/v1/licenses from the operator and company IDs and sends one request. Only 401
 * and 403 are mapped to a local ErrorDTO that keeps the status code; every other response body is
 * deserialized into the ResponseDTO envelope. Create and update serialize the passed
 * CustomerLicenseDTO as the JSON body, while the trial upgrade sends none.
 */
using ApiClients.VelroRaAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using VelroRaSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.VelroRaAPI
{
    public class CustomerLicenseClient : ICustomerLicenseClient
    {
        /// <summary>
        /// The injected client used for every request in this class.
        /// </summary>
        private readonly HttpClient client;
        private readonly string baseUrl;

        public CustomerLicenseClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // Read once per instance; each license path below is appended to this value.
            baseUrl = configuration["ipofficeGatewayUrl"] + "/integrations/velrora";
        }

        /// <summary>
        /// Get all customer licenses
        /// </summary>
        /// <param name="wlOperatorId"></param>
        /// <returns></returns>
        public async Task<ResponseDTO<List<CustomerLicenseDTO>>> GetCustomerLicenses(int wlOperatorId)
        {
            // Lists licenses under one operator; operator 7 gives {baseUrl}/v1/licenses/7.
            var response = await client.GetAsync($"{baseUrl}/v1/licenses/{wlOperatorId}");
            // As in every method here, a 404 or 500 is not intercepted. Its body goes to
            // ReadFromJsonAsync, which throws if the body is not valid JSON.
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<CustomerLicenseDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get customer licenses"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CustomerLicenseDTO>>>();
        }

        /// <summary>
        /// Get customer licene
        /// </summary>
        /// <param name="wlOperatorId"></param>
        /// <param name="companyId"></param>
        /// <returns></returns>
        public async Task<ResponseDTO<CustomerLicenseDTO>> GetCustomerLicense(int wlOperatorId, int companyId)
        {
            // A single license is addressed by operator, then company, e.g.
            // {baseUrl}/v1/licenses/7/42; create, update and delete use this same path.
            var response = await client.GetAsync($"{baseUrl}/v1/licenses/{wlOperatorId}/{companyId}");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<CustomerLicenseDTO>(new ErrorDTO((int)response.StatusCode, "No access to get customer license"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<CustomerLicenseDTO>>();
        }

        /// <summary>
        /// Create customer license
        /// </summary>
        /// <param name="wlOperatorId"></param>
        /// <param name="companyId"></param>
        /// <param name="customerLicense"></param>
        /// <returns></returns>
        public async Task<ResponseDTO<CustomerLicenseDTO>> CreateCustomerLicenese(int wlOperatorId, int companyId, CustomerLicenseDTO customerLicense)
        {
            // PostAsJsonAsync serializes customerLicense as JSON into the request body alongside
            // the IDs in the path.
            var response = await client.PostAsJsonAsync($"{baseUrl}/v1/licenses/{wlOperatorId}/{companyId}", customerLicense);
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<CustomerLicenseDTO>(new ErrorDTO((int)response.StatusCode, "No access to create customer license"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<CustomerLicenseDTO>>();
        }


        /// <summary>
        /// Update customer license
        /// </summary>
        /// <param name="wlOperatorId"></param>
        /// <param name="companyId"></param>
        /// <param name="customerLicense"></param>
        /// <returns></returns>
        public async Task<ResponseDTO<CustomerLicenseDTO>> UpdateCustomerLicenese(int wlOperatorId, int companyId, CustomerLicenseDTO customerLicense)
        {
            // Same path and body shape as create, sent as PUT. The IDs in the URL and any inside
            // the DTO are sent independently, and nothing here checks that they agree.
            var response = await client.PutAsJsonAsync($"{baseUrl}/v1/licenses/{wlOperatorId}/{companyId}", customerLicense);
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<CustomerLicenseDTO>(new ErrorDTO((int)response.StatusCode, "No access to update customer license"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<CustomerLicenseDTO>>();
        }

        /// <summary>
        /// Upgrade trial license
        /// </summary>
        /// <param name="wlOperatorId"></param>
        /// <param name="companyId"></param>
        /// <returns></returns>
        public async Task<ResponseDTO<CustomerLicenseDTO>> UpgradeTrialLicense(int wlOperatorId, int companyId)
        {
            // The upgrade is a bodiless PUT to the Trials/Upgrade subpath of the license path, so
            // the two IDs alone select the license.
            var request = new HttpRequestMessage(HttpMethod.Put, $"{baseUrl}/v1/licenses/{wlOperatorId}/{companyId}/Trials/Upgrade");
            var response = await client.SendAsync(request);
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<CustomerLicenseDTO>(new ErrorDTO((int)response.StatusCode, "No access to update customer license"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<CustomerLicenseDTO>>();
        }

        /// <summary>
        /// Delete customer license
        /// </summary>
        /// <param name="wlOperatorId"></param>
        /// <param name="companyId"></param>
        /// <returns></returns>
        public async Task<ResponseDTO> DeleteCustomerLicense(int wlOperatorId, int companyId)
        {
            // Deletion is by path alone; no body is sent.
            var response = await client.DeleteAsync($"{baseUrl}/v1/licenses/{wlOperatorId}/{companyId}");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<CustomerLicenseDTO>(new ErrorDTO((int)response.StatusCode, "No access to delete customer license"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<CustomerLicenseDTO>>();
        }
    }
}
