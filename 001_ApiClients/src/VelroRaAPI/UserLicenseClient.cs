/*
 * Manages per-user licenses through the gateway's v1/licenses routes. The company's user license
 * list lives at the users segment, and one user's license sits under users/{employeeId}. Create
 * and update serialise the given UserLicenseDTO as a JSON body on POST and PUT to the same URL,
 * while get and delete send no body. 401 and 403 become a local ErrorDTO carrying the status code,
 * and any other reply is parsed as the gateway's ResponseDTO.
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
    public class UserLicenseClient : IUserLicenseClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public UserLicenseClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // This uses the same configuration key and integration prefix as the other VelroRa
            // clients, so all of them reach one gateway base.
            baseUrl = configuration["jalvanoGatewayUrl"] + "/integrations/velrora";
        }

        public async Task<ResponseDTO<List<UserLicenseDTO>>> GetUserLicenses(int wlOperatorId, int companyId)
        {
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/" +
                $"v1/licenses/{wlOperatorId}/{companyId}/users");

            // Only 401 and 403 short-circuit; any other failing status is still read as a
            // ResponseDTO body.
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<UserLicenseDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get user licenses"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<UserLicenseDTO>>>();
        }

        /// <summary>
        /// The single-license route appends employeeId after the users segment of the list route.
        /// </summary>
        public async Task<ResponseDTO<UserLicenseDTO>> GetUserLicense(int wlOperatorId, int companyId, int employeeId)
        {
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/" +
                $"v1/licenses/{wlOperatorId}/{companyId}/users/{employeeId}");

            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<UserLicenseDTO>(new ErrorDTO((int)response.StatusCode, "No access to get user license"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<UserLicenseDTO>>();
        }

        public async Task<ResponseDTO<UserLicenseDTO>> CreateUserLicense(int wlOperatorId, int companyId, int employeeId, UserLicenseDTO userLicense)
        {
            // userLicense is sent as the JSON body, while the target employee is named only in the
            // path.
            HttpResponseMessage response = await client.PostAsJsonAsync($"{baseUrl}/" +
                $"v1/licenses/{wlOperatorId}/{companyId}/users/{employeeId}", userLicense);

            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<UserLicenseDTO>(new ErrorDTO((int)response.StatusCode, "No access to get create license"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<UserLicenseDTO>>();
        }

        public async Task<ResponseDTO<UserLicenseDTO>> UpdateUserLicense(
            int wlOperatorId, int companyId, int employeeId, UserLicenseDTO userLicense)
        {
            // Update differs from create only in using PUT instead of POST on the identical URL.
            HttpResponseMessage response = await client.PutAsJsonAsync($"{baseUrl}/" +
                $"v1/licenses/{wlOperatorId}/{companyId}/users/{employeeId}", userLicense);

            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<UserLicenseDTO>(new ErrorDTO((int)response.StatusCode, "No access to get update license"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<UserLicenseDTO>>();
        }

        public async Task<ResponseDTO> DeleteUserLicense(int wlOperatorId, int companyId, int employeeId)
        {
            // DELETE sends no body, and the reply is read as the non-generic ResponseDTO, so no
            // license data comes back.
            HttpResponseMessage response = await client.DeleteAsync($"{baseUrl}/" +
                $"v1/licenses/{wlOperatorId}/{companyId}/users/{employeeId}");

            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, "No access to delete user license"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
