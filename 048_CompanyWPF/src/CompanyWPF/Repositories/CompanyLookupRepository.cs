/*
 * Looks up a CVR number over HTTP. The base address is built once, in the constructor, from the
 * ipofficeGatewayUrl setting plus "/Companies". Each search sends a GET and reads the JSON body as
 * a ResponseDTO.
 */
using CommonDTO;
using CompanyService.Contracts.DTOs;
using CompanyWPF.Interfaces.Repositories;
using Microsoft.Extensions.Configuration;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace CompanyWPF.Repositories
{
    public class CompanyLookupRepository : ICompanyLookupRepository
    {
        private readonly HttpClient client;
        private string apiUrl;

        public CompanyLookupRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // If the setting is missing, the null concatenates as empty and apiUrl becomes just
            // "/Companies".
            apiUrl = configuration["ipofficeGatewayUrl"] + "/Companies";
        }


        public async Task<ResponseDTO<CVRLookupDTO>> SearchCVR(string cvrNumber)
        {
            // cvrNumber goes into the path as given, so "12345678" yields
            // .../Companies/v1/Lookups/CVR/12345678.
            string url = apiUrl + $"/v1/Lookups/CVR/{cvrNumber}";
            var response = await client.GetAsync(url);

            return await response.Content.ReadFromJsonAsync<ResponseDTO<CVRLookupDTO>>();
        }
    }
}
