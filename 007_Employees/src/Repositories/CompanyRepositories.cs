/*
 * Fetches a company and its locations from the company service over HTTP and returns the parsed
 * ResponseDTO envelopes. The base URL comes from the companyServiceUrl setting.
 */
using CommonDTO;
using CompanyService.Contracts.DTOs;
using Employees.Repositories.Interfaces;
using Microsoft.Extensions.Configuration;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Employees.Repositories
{
    public class CompanyRepositories : ICompanyRepositories
    {
        private readonly HttpClient httpClient;

        private readonly string apiUrl;

        public CompanyRepositories(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            // Paths are appended directly after this value with no slash, so it must end with one.
            // For example, companyID 12 gives {apiUrl}Locations/12.
            apiUrl = configuration["companyServiceUrl"];
        }

        public async Task<ResponseDTO<List<CompanyLocationDTO>>> GetCompanyLocations(int companyID)
        {
            var response = await httpClient.GetAsync(string.Format("{0}Locations/{1}", apiUrl, companyID));
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CompanyLocationDTO>>>();
        }

        public async Task<ResponseDTO<CompanyDTO>> GetCompany(int companyID)
        {
            // The response body is parsed without checking the status code.
            var response = await httpClient.GetAsync(string.Format("{0}Companies/{1}", apiUrl, companyID));
            return await response.Content.ReadFromJsonAsync<ResponseDTO<CompanyDTO>>();
        }
    }
}
