/*
 * Creates, reads, updates and deletes a company's configuration through the CompanyConfigs routes
 * of the ContractsUrl service, and also reads invoice groups and the configurations of one
 * operator in an invoice group. Create and update serialize the DTO with System.Text.Json to UTF-8
 * and send it as application/json; the other calls only build a route. Every call parses the body
 * as JSON whatever the status code, and all but GetInvoiceGroups hand back the full ResponseDTO.
 */
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Interfaces.Repositories;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace CustomerContracts.Repositories
{
    public class CompanyConfigurationRepository : ICompanyConfigurationRepository
    {
        private readonly HttpClient client;

        private readonly string apiUrl;

        public CompanyConfigurationRepository(HttpClient client, IConfiguration configuration)
        { 
            this.client = client;
            apiUrl = configuration["ContractsUrl"];
        }

        public async Task<ResponseDTO<CompanyConfigurationDTO>> GetCompanyConfiguration(int companyId)
        {
            var response = await client.GetAsync($"{apiUrl}CompanyConfigs/{companyId}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<CompanyConfigurationDTO>>();
        }

        public async Task<ResponseDTO<CompanyConfigurationDTO>> CreateCompanyConfiguration(int companyId, CompanyConfigurationDTO CompanyConfiguration)
        {
            // The company id travels in the route alongside the serialized DTO; create uses POST
            // and update PUT on the same route.
            var myContent = JsonSerializer.Serialize(CompanyConfiguration);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
            var response = await client.PostAsync($"{apiUrl}CompanyConfigs/{companyId}", byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<CompanyConfigurationDTO>>();
        }

        public async Task<ResponseDTO<CompanyConfigurationDTO>> UpdateCompanyConfiguration(int companyId, CompanyConfigurationDTO CompanyConfiguration)
        {
            var myContent = JsonSerializer.Serialize(CompanyConfiguration);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
            var response = await client.PutAsync($"{apiUrl}CompanyConfigs/{companyId}", byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<CompanyConfigurationDTO>>();
        }

        public async Task<ResponseDTO> DeleteCompanyConfiguration(int companyId)
        {
            var response = await client.DeleteAsync($"{apiUrl}CompanyConfigs/{companyId}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }

        /// <summary>
        /// The invoice groups, unwrapped from the response for binding; a failed call gives null.
        /// </summary>
        public async Task<List<InvoiceGroupDTO>> GetInvoiceGroups()
        {
            var response = await client.GetAsync($"{apiUrl}CompanyConfigs/InvoiceGroups");
            var result = await response.Content.ReadFromJsonAsync<ResponseDTO<List<InvoiceGroupDTO>>>();
            // Only Data is returned; the rest of the ResponseDTO is discarded.
            return result.Data;
        }

        public async Task<ResponseDTO<List<CompanyConfigurationDTO>>> GetCompanyConfigurationsGroup(int wlOperatorId, int invoiceGroupId)
        {
            // The route is the operator id, the literal InvoiceGroup, then the invoice group id,
            // for example CompanyConfigs/5/InvoiceGroup/2.
            var response = await client.GetAsync($"{apiUrl}CompanyConfigs/{wlOperatorId}/InvoiceGroup/{invoiceGroupId}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CompanyConfigurationDTO>>>();
        }
    }
}
