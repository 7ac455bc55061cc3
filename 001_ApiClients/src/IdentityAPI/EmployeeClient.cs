/*
 * Wraps the identity service's employee endpoints. Each method builds a URL under the configured
 * IdentityURL base, sends one request through the shared HttpClient and reads the JSON body. Every
 * method returns null for any non-success status, so callers cannot tell a missing employee from a
 * server error.
 */
using IdentityService.DTO;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.IdentityAPI
{
    public class EmployeeClient : IEmployeeClient
    {
        private readonly HttpClient httpClient;
        /// <summary>
        /// Read from the "IdentityURL" configuration key. Each URL adds "/api/..." after it, so a
        /// value ending in a slash gives a double slash.
        /// </summary>
        private string identityUrl;

        public EmployeeClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            identityUrl = configuration["IdentityURL"];
        }

        public async Task<EmployeeDTO> GetEmployee(int id)
        {
            string requestUri = $"{identityUrl}/api/Employees/{id}";
            var response = await httpClient.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            return await response.Content.ReadFromJsonAsync<EmployeeDTO>();
        }

        /// <summary>
        /// Both IDs become path segments, so operator 7 and employee 42 give
        /// .../GetWLUsersById/7/42.
        /// </summary>
        public async Task<EmployeeWithWLs> GetEmployeesWithWL(int wlOperatorId, int employeeId)
        {
            string requestUri = $"{identityUrl}/api/Employees/GetWLUsersById/{wlOperatorId}/{employeeId}";
            var response = await httpClient.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            return await response.Content.ReadFromJsonAsync<EmployeeWithWLs>();
        }

        public async Task<EmployeeDTO> UpdateEmployee(EmployeeDTO employee)
        {
            // The route ID comes from the DTO itself, so the path and the body always name the
            // same employee.
            string requestURI = $"{identityUrl}/api/Employees/{employee.ID}";
            var response = await httpClient.PutAsJsonAsync(requestURI, employee);
            if (!response.IsSuccessStatusCode) return null;
            return await response.Content.ReadFromJsonAsync<EmployeeDTO>();
        }

        public async Task<List<EmployeeDTO>> CopyEmployeeWL(int employeeId,List<int> wlOperators)
        {
            string requestURI = $"{identityUrl}/api/Employees/CopyEmployeesWL/{employeeId}";
            // The operator IDs travel as a JSON array body, such as [3, 5].
            var response = await httpClient.PostAsJsonAsync(requestURI,wlOperators);
            if (!response.IsSuccessStatusCode) return  null;

            return await response.Content.ReadFromJsonAsync<List<EmployeeDTO>>();
        }

        public async Task<List<EmployeeDTO>> CloseEmployees(List<CloseEmployee> employees)
        {
            string requestURI = identityUrl + "/api/Employees/CloseEmployees";
            // The whole list goes in one PUT, so a failing status returns null for the entire
            // batch.
            var response = await httpClient.PutAsJsonAsync(requestURI, employees);

            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            return await response.Content.ReadFromJsonAsync<List<EmployeeDTO>>();
        }
    }
}
