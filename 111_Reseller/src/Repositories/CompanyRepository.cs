/*
 * Fetches every company of one operator from the company service behind the configured gateway and
 * returns the deserialized response envelope.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using CommonDTO;
using CompanyService.Contracts.DTOs;
using Microsoft.Extensions.Configuration;

namespace Reseller.Repositories
{
    public class CompanyRepository : ICompanyRepository 
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public CompanyRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // With gateway base G, operator 7 is requested at G/Companies/v1/Companies/7/All; a
            // missing key leaves just /Companies, because null concatenates as empty.
            apiUrl = configuration["ipofficeGatewayUrl"]+ "/Companies";
        }

        public async Task<ResponseDTO<List<CompanySimpleDTO>>> GetCompanies(int wlOperatorId)
        {
            var url = $"{apiUrl}/v1/Companies/{wlOperatorId}/All";
            var resposne = await client.GetAsync(url);
            var result = await resposne.Content.ReadFromJsonAsync<ResponseDTO<List<CompanySimpleDTO>>>();

            return result;
        }
    }
}
