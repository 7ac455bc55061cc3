/*
 * Asks the gateway to refresh CloudFactory developer tokens and reports only whether the status
 * was 2xx. The response body is never read.
 */
using ApiClients.CloudFactoryAPI.Interfaces;
using Microsoft.Extensions.Configuration;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.CloudFactoryAPI
{
    public class DeveloperClient : IDeveloperClient
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public DeveloperClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["jalvanoGatewayUrl"] + "/integrations/cloudfactory";
        }

        public async Task<bool> RefreshTokens()
        {
            // A plain GET triggers the refresh. A 401, a 403 or any other non-2xx status simply
            // yields false.
            var response = await client.GetAsync($"{apiUrl}/v1/Developers/RefreshTokens");            
            return response.IsSuccessStatusCode;
        }
    }
}
