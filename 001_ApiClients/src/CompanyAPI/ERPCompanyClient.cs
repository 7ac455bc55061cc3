/*
 * Reads lists of companies, employees, contacts and locations directly from the ERP service, using
 * the ErpURL setting as base instead of the gateway. No method checks the status code. Each one
 * sends one GET and deserializes the body straight into its result. Only GetCompanyLocations
 * expects a wrapper, and it returns just that wrapper's Value.
 */
using ErpService.Contracts.DTO;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.CompanyAPI
{
    public class ERPCompanyClient : IERPCompanyClient
    {
        private readonly HttpClient httpClient;
        private readonly string erpUrl;
        /// <summary>
        /// Relative path joined to erpUrl with a slash. For base E and operator 5 it gives
        /// E/api/Company/GetActiveCompanies?wloperatorID=5.
        /// </summary>
        private readonly string getactivecompanies = "api/Company/GetActiveCompanies";

        public ERPCompanyClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            erpUrl = configuration["ErpURL"];
           
        }

        public async Task<List<CompanyDTO>> GetCompanies(int wlOperatorId, bool showClosed)
        {
            // string.Format renders the bool as True or False, so operator 5 with closed companies
            // hidden requests E/api/Company/5?showClosed=False.
            var requestURI = string.Format("{0}/api/Company/{1}?showClosed={2}", erpUrl, wlOperatorId, showClosed);
            var response = await httpClient.GetAsync(requestURI);
            return await response.Content.ReadFromJsonAsync<List<CompanyDTO>>();
        }

        public async Task<List<CompanyDTO>> GetActiveCompanies(int wloperatorID)
        {
            var requestURI = string.Format("{0}/{1}?wloperatorID={2}", erpUrl, getactivecompanies, wloperatorID);
            var response = await httpClient.GetAsync(requestURI);
            return await response.Content.ReadFromJsonAsync<List<CompanyDTO>>();
        }

        public async Task<List<EmployeeDTO>> GetActiveEmployees(int companyID)
        {
            // Relative path, joined below with erpUrl and a slash; company 9 gives
            // E/api/Company/GetActiveEmployees/?companyID=9.
            var requestURI = $"api/Company/GetActiveEmployees/?companyID={companyID}";

            var response = await httpClient.GetAsync(erpUrl+"/" + requestURI);
            return await response.Content.ReadFromJsonAsync<List<EmployeeDTO>>();
        }

        public async Task<List<ContactPersonDTO>> GetContactPersons(int companyID)
        {
            var requestURI = $"api/Company/GetContactPersons?companyID={companyID}";

            var response = await httpClient.GetAsync(erpUrl + "/" + requestURI);
            return await response.Content.ReadFromJsonAsync<List<ContactPersonDTO>>();
        }

        public async Task<List<CompanyLocationDTO>> GetCompanyLocations(int companyID)
        {
            var requestURI = $"api/Company/GetCompanyLocationsByCompany?companyID={companyID}";
            var response = await httpClient.GetAsync(erpUrl + "/" + requestURI);

            // The locations endpoint is read as an ErpResponseDTO envelope, and only its Value
            // list is handed back to the caller.
            var res = await response.Content.ReadFromJsonAsync<ErpResponseDTO<List<CompanyLocationDTO>>>();
            return res.Value;
        }

    }
}
