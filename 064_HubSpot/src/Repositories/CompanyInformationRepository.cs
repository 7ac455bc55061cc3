/*
 * Reads and deletes a company's HubSpot information at the gateway. Both calls address the company
 * by id in the path under v1/Info and return the response read through GetResponse.
 */
using CommonDTO;
using HubSpot.Extensions;
using HubSpot.Interfaces.Repositories;
using HubSpotIntegration.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Threading.Tasks;

namespace HubSpot.Repositories
{
    public class CompanyInformationRepository : ICompanyInformationRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public CompanyInformationRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.apiUrl = configuration["ipofficeGatewayUrl"] + "/HubSpot";
        }

        public async Task<ResponseDTO<CompanyInformationDTO>> GetCompanyInformation(int companyId)
        {
            // The contract DTO is returned as is; no mapping happens at this layer.
            var response = await client.GetAsync(string.Format("{0}/v1/Info/{1}", apiUrl, companyId));
            return await response.Content.GetResponse<CompanyInformationDTO>();
        }

        public async Task<ResponseDTO> RemoveCompany(int companyId)
        {
            // Uses the same path as the read, with DELETE as the only difference, so the company
            // id picks the record.
            var response = await client.DeleteAsync(string.Format("{0}/v1/Info/{1}", apiUrl, companyId));
            return await response.Content.GetResponse();
        }
    }
}
