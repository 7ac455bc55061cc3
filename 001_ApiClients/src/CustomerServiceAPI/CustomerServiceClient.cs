/*
 * Reads and writes a company's infosec settings, data protection date and location numbers on the
 * ERP service. Reads return null on any non-success status and otherwise the deserialized DTO.
 * Writes POST the DTO as JSON and report only whether the status was 2xx, never reading the
 * response body. Callers therefore test reads for null and writes for false, though network
 * failures still throw from HttpClient.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Net.Http;
using System.Text.Json;
using ErpService.Contracts.DTO;
using System.Threading.Tasks;
using CommonDTO;
using System.Text.Json.Serialization;
using System.Net.Http.Json;

namespace ApiClients.CustomerServiceAPI
{
    public class CustomerServiceClient : ICustomerServiceClient
    {
        private readonly string erpUrl;
        private readonly HttpClient httpClient;

        public CustomerServiceClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            // '/api' is built into the base here, so each method's path starts at the controller
            // name: company 42 gives '{ErpURL}/api/Infosec/settings/42'.
            erpUrl = configuration["ErpURL"] + "/api";
        }

        public async Task<InfosecSettingsDTO> GetInfosecSettings(int companyId)
        {
            var requestUri = $"{erpUrl}/Infosec/settings/{companyId}";
            var response = await httpClient.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                // Every failing status maps to the same null, so a caller cannot tell a 404 from a
                // 500.
                return null;
            }
            return await response.Content.ReadFromJsonAsync<InfosecSettingsDTO>();
        }


        public async Task<LocationNumbersDTO> GetNumbers(int companyId)
        {
            var requestUri = $"{erpUrl}/CustomerLocation/{companyId}";
            var response = await httpClient.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                return null;
            }
            return await response.Content.ReadFromJsonAsync<LocationNumbersDTO>();
        }


        public async Task<bool> SetDataProtectionDate(DataProtectionDateDTO dataProtection)
        {
            var requestUri = $"{erpUrl}/Infosec/dataprotectiondate/";
            // PostAsJsonAsync serializes with the System.Text.Json web defaults, which write
            // camelCase property names.
            HttpResponseMessage response = await httpClient.PostAsJsonAsync(requestUri, dataProtection);
            return response.IsSuccessStatusCode;
        }

        public async Task<bool> SetInfosecSettings(InfosecSettingsDTO infosecSettings)
        {
            var requestUri = $"{erpUrl}/Infosec/settings/";
            HttpResponseMessage response = await httpClient.PostAsJsonAsync(requestUri, infosecSettings);
            return response.IsSuccessStatusCode;
        }

        public async Task<bool> UpdateNumbers(int companyId, LocationNumbersDTO locations)
        {
            // GetNumbers reads from this same URL; the update is a POST to it.
            var requestUri = $"{erpUrl}/CustomerLocation/{companyId}";
            HttpResponseMessage response = await httpClient.PostAsJsonAsync(requestUri, locations);
            return response.IsSuccessStatusCode;
        }
    }
}
