/*
 * Sends employee-company records to a remote HTTP service: create POSTs the record as JSON, update
 * PUTs it as JSON, and delete sends a DELETE with two ids in the path. The base URL is read once
 * from configuration in the constructor and joined with a fixed service path. Every response is
 * handed to a shared helper method for processing.
 */
using CompanyService.Contracts.DTOs;
using EmployeeCompanyAccess.Interfaces.Clients;
using Microsoft.Extensions.Configuration;
using System;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace EmployeeCompanyAccess.Clients;

public class CompanyClient : ICompanyClient
{
    private readonly HttpClient client;
    private readonly string baseUrl;

    private readonly string employeeCompaniesServicePath;

    public CompanyClient(HttpClient client
    , IConfiguration configuration)
    {
        this.client = client;

        // Read once here, so a configuration change after construction has no effect; a missing
        // key gives null, which string interpolation turns into an empty string.
        baseUrl = configuration["ipofficeGatewayUrl"];

        employeeCompaniesServicePath = "Companies/v1/EmployeeCompanies";
    }

    public async Task<EmployeeCompanyDTO> CreateEmployeeCompany(EmployeeCompanyDTO employeeCompany)
    {
        string json = JsonSerializer.Serialize(employeeCompany);

        var byteContent = new ByteArrayContent(Encoding.UTF8.GetBytes(json));
        // The content type is set explicitly because ByteArrayContent carries no content-type
        // header of its own.
        byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

        string url = $"{baseUrl}/{employeeCompaniesServicePath}";
        var response = await client.PostAsync(url, byteContent);

        return await ApiClients.HelperMethods.ProcessResponse<EmployeeCompanyDTO>(response);
    }

    public async Task<EmployeeCompanyDTO> UpdateEmployeeCompany(EmployeeCompanyDTO employeeCompany)
    {
        string json = JsonSerializer.Serialize(employeeCompany);

        var byteContent = new ByteArrayContent(Encoding.UTF8.GetBytes(json));
        byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

        string url = $"{baseUrl}/{employeeCompaniesServicePath}";

        var response = await client.PutAsync(url, byteContent);

        return await ApiClients.HelperMethods.ProcessResponse<EmployeeCompanyDTO>(response);
    }

    public async Task DeleteEmployeeCompany(int companyId, int employeeCompanyId)
    {
        // The ids go into the path in this order, for example companyId 5 and employeeCompanyId 12
        // give {baseUrl}/Companies/v1/EmployeeCompanies/5/12.
        string url = $"{baseUrl}/{employeeCompaniesServicePath}/{companyId}/{employeeCompanyId}";

        var response = await client.DeleteAsync(url);

        // The helper's result is discarded, but it is awaited so that its handling of the response
        // finishes before the delete completes.
        await ApiClients.HelperMethods.ProcessResponse<EmployeeCompanyDTO>(response);
    }
}
