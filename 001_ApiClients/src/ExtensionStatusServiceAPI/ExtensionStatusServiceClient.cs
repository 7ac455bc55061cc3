/*
 * Builds the peer-status URL for one company from the configured gateway base and a fixed service
 * path, sends a GET through the injected HttpClient, and hands the raw response to
 * HelperMethods.ProcessResponse, which turns it into a dictionary of PeerStatusDTO keyed by
 * string.
 */
using ExtensionStatusService.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace ApiClients.ExtensionStatusServiceAPI
{
    /// <summary>
    /// Typed client for the extension status service under the "ipofficeGatewayUrl" configuration
    /// key; responses are processed by HelperMethods.ProcessResponse.
    /// </summary>
    public class ExtensionStatusServiceClient : IExtensionStatusServiceClient
    {
        readonly HttpClient client;
        readonly string baseUrl;
        readonly string servicePath;

        public ExtensionStatusServiceClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["ipofficeGatewayUrl"];
            servicePath = "ExtensionStatus/v1/PeerStatuses";
        }

        public async Task<Dictionary<string, PeerStatusDTO>> GetPeerStatuses(int companyId)
        {
            // For companyId 42 the URL ends in ExtensionStatus/v1/PeerStatuses/42; if the
            // configuration key is missing, baseUrl interpolates as empty and the URL starts with
            // a slash.
            string url = $"{baseUrl}/{servicePath}/{companyId}";
            HttpResponseMessage result = await client.GetAsync(url);
            return await HelperMethods.ProcessResponse<Dictionary<string, PeerStatusDTO>>(result);
        }
    }
}
