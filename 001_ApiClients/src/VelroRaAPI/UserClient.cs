/*
 * Builds user-management requests that address a user by operator id and company id under the
 * v1/users path, adding the employee id for single-user calls. Each method maps both 401 and 403
 * to a local ErrorDTO whose code is the numeric status, so callers can tell the two apart. Every
 * other status is parsed as the gateway body. Create and update send only the ids, closing adds an
 * optional date query, and setting a password is the one call that sends a JSON body.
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
    /// <summary>
    /// Typed HTTP client for user endpoints under the gateway's integrations/velrora route; every
    /// call returns the gateway's own ResponseDTO body unless access is refused.
    /// </summary>
    public class UserClient : IUserClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public UserClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // If jalvanoGatewayUrl is missing, the string concatenation yields a relative path
            // starting with "/integrations", so the HttpClient must then have a BaseAddress.
            baseUrl = configuration["jalvanoGatewayUrl"] + "/integrations/velrora";
        }

        public async Task<ResponseDTO<List<UserDTO>>> GetUsers(int wlOperatorId, int companyId)
        {
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/" +
                $"v1/users/{wlOperatorId}/{companyId}");

            // For example, a 403 reply yields an error with code 403 and its body is not read,
            // while a 404 or 500 is not checked here and its body is still deserialised.
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<UserDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get users"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<UserDTO>>>();
        }

        /// <summary>
        /// This uses the same id path as the single-user POST and PUT routes, but without their
        /// trailing slash.
        /// </summary>
        public async Task<ResponseDTO<UserDTO>> GetUser(int wlOperatorId, int companyId, int employeeId)
        {
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/" +
                $"v1/users/{wlOperatorId}/{companyId}/{employeeId}");

            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<UserDTO>(new ErrorDTO((int)response.StatusCode, "No access to get user"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<UserDTO>>();
        }

        public async Task<ResponseDTO<UserDTO>> CreateUser(int wlOperatorId, int companyId, int employeeId)
        {
            // The POST carries no content, so the ids in the path, which ends with a trailing
            // slash, are all the gateway receives.
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, 
                $"{baseUrl}/v1/users/{wlOperatorId}/{companyId}/{employeeId}/");
            HttpResponseMessage response = await client.SendAsync(request);

            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<UserDTO>(new ErrorDTO((int)response.StatusCode, "No access to create user"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<UserDTO>>();
        }

        public async Task<ResponseDTO<UserDTO>> UpdateUser(int wlOperatorId, int companyId, int employeeId)
        {
            // The PUT has no content either and uses the same id path as CreateUser; only the HTTP
            // method differs.
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, 
                $"{baseUrl}/v1/users/{wlOperatorId}/{companyId}/{employeeId}/");
            HttpResponseMessage response = await client.SendAsync(request);

            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<UserDTO>(new ErrorDTO((int)response.StatusCode, "No access to update user"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<UserDTO>>();
        }

        public async Task<ResponseDTO<UserDTO>> SetClosedUser(int wlOperatorId, int companyId, int employeeId, DateTime? closed)
        {
            string url = $"{baseUrl}/v1/users/{wlOperatorId}/{companyId}/{employeeId}/SetClosed";

            // With no closed value the URL has no query string at all.
            if (closed.HasValue)
            {
                // Only the date is sent, so the time of day is dropped: a closed value of 16:45 on
                // some day becomes just that day in yyyy-MM-dd form.
                url += $"?closed={closed.Value:yyyy-MM-dd}";
            }

            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, url);
            HttpResponseMessage response = await client.SendAsync(request);

            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<UserDTO>(new ErrorDTO((int)response.StatusCode, "No access to close user"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<UserDTO>>();
        }

        public async Task<ResponseDTO> SetUserPassword(int wlOperatorId, int companyId, int employeeId, UserSetPasswordDTO userSetPassword)
        {
            // userSetPassword is serialised as the JSON request body of the PUT.
            HttpResponseMessage response = await client.PutAsJsonAsync(
                $"{baseUrl}/v1/users/{wlOperatorId}/{companyId}/{employeeId}/SetPassword", userSetPassword);

            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, "No access to set password on user"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }

        public async Task<ResponseDTO> DeleteUser(int wlOperatorId, int companyId, int employeeId)
        {
            HttpResponseMessage response = await client.DeleteAsync($"{baseUrl}/" +
                $"v1/users/{wlOperatorId}/{companyId}/{employeeId}");

            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                // The error is built as the generic ResponseDTO<UserDTO> and returned through the
                // non-generic return type.
                return new ResponseDTO<UserDTO>(new ErrorDTO((int)response.StatusCode, "No access to delete user"));
            }

            // The success body is parsed with the UserDTO payload type, although callers see only
            // ResponseDTO.
            return await response.Content.ReadFromJsonAsync<ResponseDTO<UserDTO>>();
        }
    }
}
