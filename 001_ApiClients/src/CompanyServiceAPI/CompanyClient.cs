/*
 * Queries the gateway's Companies service for company lists, company details, a company's
 * locations and its location numbers. The constructor fixes the gateway URL and three relative
 * paths, and each method joins them with '/' and adds ids from its arguments. The first two
 * methods read a ResponseDTO envelope straight from the body without checking the status. The two
 * location calls return bare lists and leave response handling to HelperMethods.ProcessResponse.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Threading.Tasks;
using CompanyService.Contracts.DTOs;
using ErpService.Contracts.DTO;
using System.Net.Http.Json;

namespace ApiClients.CompanyServiceAPI
{
    public class CompanyClient: ICompanyClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;
        private readonly string companyPath;
        private readonly string locationPath;
        private readonly string locationNumberPath;
        
        public CompanyClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.client = httpClient;
            // A slash is inserted before each path in the methods below, so a trailing '/' on this
            // setting would produce a double slash.
            this.baseUrl = configuration["jalvanoGatewayUrl"];
            companyPath = "Companies/v1/Companies";
            locationPath = "Companies/v1/Locations";
            locationNumberPath = "Companies/v1/LocationNumbers";
        }

        public async Task<ResponseDTO<List<CompanySimpleDTO>>> GetCompanies(int wlOperatorId, bool showOnlyActive)
        {
            // The bool is interpolated in .NET's capitalized form: operator 5 with showOnlyActive
            // true requests '{baseUrl}/Companies/v1/Companies/5/All?showOnlyActive=True'.
            var response = await client.GetAsync($"{baseUrl}/{companyPath}/{wlOperatorId}/All?showOnlyActive={showOnlyActive}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CompanySimpleDTO>>>();
        }

        public async Task<ResponseDTO<CompanyDetailDTO>> GetCompanyDetails(int companyId)
        {
            var response = await client.GetAsync($"{baseUrl}/{companyPath}/{companyId}/Details");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<CompanyDetailDTO>>();
        }

        public async Task<List<CompanyLocationSimpleDTO>> GetLocationsSimple(int company)
        {
            // The fixed showSimple=true query goes with the CompanyLocationSimpleDTO list this
            // method expects back.
            var url = $"{baseUrl}/{locationPath}/{company}?showSimple=true";

            var result = await client.GetAsync(url);

            return await HelperMethods.ProcessResponse<List<CompanyLocationSimpleDTO>>(result);
        }

        public async Task<List<CompanyLocationNumberDTO>> GetLocationNumbersByCompany(int company)
        {
            var url = $"{baseUrl}/{locationNumberPath}/byCompany/{company}";
            var result = await client.GetAsync(url);
            return await HelperMethods.ProcessResponse<List<CompanyLocationNumberDTO>>(result);
        }

    }
}
