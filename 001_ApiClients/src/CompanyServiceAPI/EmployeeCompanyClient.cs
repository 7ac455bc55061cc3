/*
 * Fetches the employee-company records for one company from the gateway's EmployeeCompanies path
 * and passes the response to HelperMethods.ProcessResponse to produce the list.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using CompanyService.Contracts.DTOs;

namespace ApiClients.CompanyServiceAPI
{
    public class EmployeeCompanyClient : IEmployeeCompanyClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;
        private readonly string employeeCompaniesServicePath;
        public EmployeeCompanyClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.baseUrl = configuration["jalvanoGatewayUrl"];
            employeeCompaniesServicePath = "Companies/v1/EmployeeCompanies";
        }

        public async Task<List<EmployeeCompanyDTO>> GetEmployeeCompanies(int companyId)
        {
            // For company 42 this is '{baseUrl}/Companies/v1/EmployeeCompanies/42'; the slash is
            // inserted here, so the configured gateway URL needs none of its own.
            var url = $"{baseUrl}/{employeeCompaniesServicePath}/{companyId}";
            var result = await client.GetAsync(url);

            return await HelperMethods.ProcessResponse<List<EmployeeCompanyDTO>>(result);
        }
    }
}
