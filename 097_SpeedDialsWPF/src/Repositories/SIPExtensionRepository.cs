/*
 * Fetches a company's SIP extensions from the gateway's SIPExtension area over HTTP. It returns
 * the deserialized response envelope unchanged.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using SIPExtensionSystem.Contracts.DTOs;
using SpeedDialsWPF.Interfaces.Repositories;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace SpeedDialsWPF.Repositories
{
    public class SIPExtensionRepository : ISIPExtensionRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public SIPExtensionRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // If the configuration key is missing, the indexer yields null and the concatenation
            // leaves apiUrl as just the relative "/SIPExtension" segment.
            this.apiUrl = configuration["ipofficeGatewayUrl"] + "/SIPExtension";
        }

        public async Task<ResponseDTO<List<SIPExtensionSimpleDTO>>> GetSIPExtensions(int companyId)
        {
            // The showSimple=true query flag goes with the SIPExtensionSimpleDTO element type that
            // is read back below; for example, companyId 7 requests
            // {apiUrl}/v1/SIPExtensions/7?showSimple=true.
            var response = await client.GetAsync($"{apiUrl}/v1/SIPExtensions/{companyId}?showSimple=true");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<SIPExtensionSimpleDTO>>>();
        }
    }
}
