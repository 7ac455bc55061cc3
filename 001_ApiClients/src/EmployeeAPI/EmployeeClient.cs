using EmployeeService.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using CommonDTO;

namespace ApiClients.EmployeeAPI
{
    /// <summary>
    /// Employee lookups through the gateway; list methods return bare lists, while GetEmployee
    /// keeps the ResponseDTO wrapper.
    /// </summary>
    public class EmployeeClient : IEmployeeClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;
        private readonly string servicePath;

        public EmployeeClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["ipofficeGatewayUrl"];
            servicePath = "Employees/v1/Employees";
        }

        #region Get
        /// <summary>
        /// Get employees
        /// </summary>
        /// <param name="companyId">Key value for filtering search results</param>
        /// <returns>List of employees</returns>
        public async Task<List<EmployeeSimpleDTO>> GetEmployeesSimple(int companyId, bool showClosed = false)
        {
            // showClosed defaults to false, so closed employees are left out unless asked for.
            var url = $"{baseUrl}/{servicePath}/{companyId}?showSimple=true&showClosed={showClosed}";
            var result = await client.GetAsync(url);
            return await HelperMethods.ProcessResponse<List<EmployeeSimpleDTO>>(result);
        }


        /// <summary>
        /// Gets the basic user information for all employees in our database.
        /// </summary>
        /// <returns></returns>
        public async Task<List<EmployeeSimpleDTO>> GetAllEmployees()
        {
            // Always excludes closed employees; there is no parameter to include them.
            var url = $"{baseUrl}/{servicePath}/AllLogins?showClosed=false";
            var result = await client.GetAsync(url);
            return await HelperMethods.ProcessResponse<List<EmployeeSimpleDTO>>(result);
        }

        /// <summary>
        /// Get employee
        /// </summary>
        /// <param name="companyId">Key value for filtering data</param>
        /// <param name="employeeId">Key value for filtering data</param>
        /// <returns>Employee</returns>
        public async Task<ResponseDTO<EmployeeDTO>> GetEmployee(int companyId, int employeeId)
        {
            // Returns the wrapped response so callers can inspect the errors and not only the
            // data.
            var url = $"{baseUrl}/{servicePath}/{companyId}/{employeeId}";
            var result = await client.GetAsync(url);
            return await HelperMethods.ProcessResponseDTO<EmployeeDTO>(result);
        }
        #endregion
    }
}
