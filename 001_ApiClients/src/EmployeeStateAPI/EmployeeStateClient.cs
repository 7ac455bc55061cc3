using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using EmployeeStateSystem.Contracts.DTOs;
using CommonDTO;

namespace ApiClients.EmployeeStateAPI
{
    /// <summary>
    ///    API client for employee states
    /// </summary>
    public class EmployeeStateClient : IEmployeeStateClient
    {
        /// <summary>
        /// Reads employee states through the gateway under the States/v1 routes.
        /// </summary>
        private readonly HttpClient client;
        private readonly string baseUrl;

        public EmployeeStateClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // Base must not end with a slash, since each route starts with one.
            baseUrl = configuration["ipofficeGatewayUrl"];
        }

        #region Get
        #region Get Employee states

        /// <summary>
        ///    Get employee states for active employees
        /// </summary>
        /// <param name="companyId">Active company Id</param>
        /// <returns>Employee states for active employees</returns>
        public async Task<ResponseDTO<List<EmployeeStateSimpleDTO>>> GetActiveEmployeeStates(int companyId)
        {
            // The route with no suffix returns active employees only, unlike the "/All" routes
            // below.
            var url = string.Format("{0}/States/v1/EmployeeStates/{1}", baseUrl, companyId);
            var result = await client.GetAsync(url);
            return await HelperMethods.ProcessResponseDTO<List<EmployeeStateSimpleDTO>>(result);
        }

        /// <summary>
        ///    Get employee states for employees (Active & Inactive) in company
        /// </summary>
        /// <param name="companyId">Key value for filtering data</param>
        /// <returns></returns>
        public async Task<ResponseDTO<List<EmployeeStateSimpleDTO>>> GetEmployeeStates(int companyId)
        {
            // The "/All" suffix widens the result to active and inactive employees.
            var url = string.Format("{0}/States/v1/EmployeeStates/{1}/All", baseUrl, companyId);
            var result = await client.GetAsync(url);
            return await HelperMethods.ProcessResponseDTO<List<EmployeeStateSimpleDTO>>(result);
        }

        /// <summary>
        ///    Get employee states for employees (Active & Inactive) in company for a specific employee
        /// </summary>
        /// <param name="companyId">Key value for filtering data</param>
        /// <param name="employeeId">Key value for filtering data</param>
        /// <returns></returns>
        public async Task<ResponseDTO<List<EmployeeStateSimpleDTO>>> GetEmployeeStates(int companyId, int employeeId)
        {
            // Company and employee segments come before "/All"; swapping them changes the route's
            // meaning.
            var url = string.Format("{0}/States/v1/EmployeeStates/{1}/{2}/All", baseUrl, companyId, employeeId);
            var result = await client.GetAsync(url);
            return await HelperMethods.ProcessResponseDTO<List<EmployeeStateSimpleDTO>>(result);
        }
        #endregion
        #endregion
    }
}
