/*
 * Asks the identity service at the configured IdentityURL to update or delete role nodes for one
 * employee or company. Each method POSTs the bare id as a JSON number to a fixed path. It then
 * wraps the outcome in a ResponseResult that always holds the HTTP status and reason phrase, and
 * Result is read from the body only on success. The methods are explicit interface
 * implementations, so callers reach them only through IRoleNodeApiClient.
 */
using IdentityService.DTO;
using Microsoft.Extensions.Configuration;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.RoleNodeAPI
{
    public class RoleNodeApiClient : IRoleNodeApiClient
    {
        private readonly HttpClient httpClient;
        private readonly string identityURL;

        /// <summary>
        /// These relative paths are joined to identityURL with a slash, so a configured URL that
        /// ends in a slash gives a double slash.
        /// </summary>
        private readonly string updaterolenodeemployeepath = "api/Role/UpdateEmployeeRoleNode";
        private readonly string updatecompanyrolenodepath = "api/Role/UpdateCompanyRoleNode";
        private readonly string deleteemployeerolenodepath = "api/Role/DeleteEmployeeRoleNode";

        public RoleNodeApiClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            identityURL = configuration["IdentityURL"];
        }

        async Task<ResponseResult<int>> IRoleNodeApiClient.UpdateEmployeeRoleNode(int employeeID)
        {
            var requestURI = $"{identityURL}/{updaterolenodeemployeepath}";
            // An id of 42 is sent as the body 42, not wrapped in an object.
            var response = await httpClient.PostAsJsonAsync<int>(requestURI, employeeID);
            var result = new ResponseResult<int>()
            {
                StatusCode = response.StatusCode,
                Message = response.ReasonPhrase
            };

            // On a failed status Result keeps its default, 0 here, so callers must check
            // StatusCode rather than Result.
            if (response.IsSuccessStatusCode)
            {
                var responseContent = await response.Content.ReadFromJsonAsync<int>();
                result.Result = responseContent;
            }

            return result;
        }

        async Task<ResponseResult<int>> IRoleNodeApiClient.UpdateCompanyRoleNode(int companyID)
        {
            var requestURI = $"{identityURL}/{updatecompanyrolenodepath}";
            var response = await httpClient.PostAsJsonAsync<int>(requestURI, companyID);
            var result = new ResponseResult<int>()
            {
                StatusCode = response.StatusCode,
                Message = response.ReasonPhrase
            };

            if (response.IsSuccessStatusCode)
            {
                var responseContent = await response.Content.ReadFromJsonAsync<int>();
                result.Result = responseContent;
            }

            return result;
        }

        async Task<ResponseResult<bool>> IRoleNodeApiClient.DeleteEmployeeRoleNode(int employeeID)
        {
            var requestURI = $"{identityURL}/{deleteemployeerolenodepath}";
            // Deletion also goes by POST, with the employee id in the body like the updates. On
            // failure Result stays false.
            var response = await httpClient.PostAsJsonAsync<int>(requestURI, employeeID);
            var result = new ResponseResult<bool>()
            {
                StatusCode = response.StatusCode,
                Message = response.ReasonPhrase
            };

            if (response.IsSuccessStatusCode)
            {
                var responseContent = await response.Content.ReadFromJsonAsync<bool>();
                result.Result = responseContent;
            }
            return result;
        }
    }
}
