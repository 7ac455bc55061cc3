/*
 * Fetches a company's mobiles from the mobile service in the simple form, with or without closed
 * ones, passing each reply to HelperMethods.ProcessResponse.
 */
using ApiClients;
using Microsoft.Extensions.Configuration;
using Mobiles.Contracts.DTOs;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace ApiClients.MobileAPI
{
    public class MobileClient : IMobileClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;
        private readonly string servicePath;

        public MobileClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.baseUrl = configuration["MobileUrl"];
            this.servicePath = $"Mobiles";
        }

        public async Task<List<MobileSimpleDTO>> GetMobilesSimple(int companyId)
        {
            // baseUrl and servicePath are joined with no separator, so MobileUrl must end in a
            // slash. A MobileUrl ending in /api/ and company 42 give
            // .../api/Mobiles/42?showSimple=true.
            string url = $"{baseUrl}{servicePath}/{companyId}?showSimple=true";
            HttpResponseMessage result = await client.GetAsync(url);

            return await HelperMethods.ProcessResponse<List<MobileSimpleDTO>>(result);
        }

        public async Task<List<MobileSimpleDTO>> GetMobilesSimpleWithClosed(int companyId)
        {
            // Same request with showClosed=true added.
            string url = $"{baseUrl}{servicePath}/{companyId}?showSimple=true&showClosed=true";
            HttpResponseMessage result = await client.GetAsync(url);

            return await HelperMethods.ProcessResponse<List<MobileSimpleDTO>>(result);
        }
    }
}
