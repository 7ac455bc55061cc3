/*
 * Fetches the SIP extension states for one operator id from the gateway service with a single GET.
 * The raw response goes to HelperMethods.ProcessResponse, and its result is returned unchanged.
 * The base address is read from configuration once, in the constructor.
 */
using Microsoft.Extensions.Configuration;
using SIPExtensionSystem.Contracts.DTOs;
using System.Net.Http;
using System.Threading.Tasks;

namespace ApiClients.SIPExtensionSystemAPI
{
    public class SIPExtensionStateClient : ISIPExtensionStateClient
    {
        readonly HttpClient client;
        readonly string baseUrl;
        readonly string servicePath;

        public SIPExtensionStateClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["ipofficeGatewayUrl"];
            servicePath = "SIPExtension/v1/SIPExtensionStates";
        }

        public async Task<System.Collections.Generic.List<SIPExtensionStateDTO>> GetSIPExtensionStates(int wlOperatorId)
        {
            // For operator id 7 the request goes to
            // {baseUrl}/SIPExtension/v1/SIPExtensionStates/7.
            string url = $"{baseUrl}/{servicePath}/{wlOperatorId}";
            HttpResponseMessage result = await client.GetAsync(url);
            return await HelperMethods.ProcessResponse<System.Collections.Generic.List<SIPExtensionStateDTO>>(result);
        }
    }
}
