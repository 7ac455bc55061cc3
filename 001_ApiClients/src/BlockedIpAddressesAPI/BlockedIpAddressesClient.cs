/*
 * Fetches the blocked IP address list with one GET to the address in the
 * "blockedIpaddressessApiUrl" setting and leaves status handling and decoding to
 * HelperMethods.ProcessResponse.
 */
using System.Net.Http.Json;
using BlockedNumbers.Contracts;
using Microsoft.Extensions.Configuration;

namespace ApiClients.BlockedIpAddressesAPI
{
    public class BlockedIpAddressesClient : IBlockedIpAddressesClient
    {
        private readonly HttpClient httpClient;
        private readonly string? baseUrl;
        public BlockedIpAddressesClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            this.baseUrl = configuration["blockedIpaddressessApiUrl"];
        }
        /// <summary>
        /// An explicit interface implementation, so it can only be called through an
        /// IBlockedIpAddressesClient reference.
        /// </summary>
        async Task<List<BlockedIpAddress>?> IBlockedIpAddressesClient.GetBlockedIpAddresses()
        {
            // The path is appended with no separator, so the setting has to end with a slash.
            var requestUri = $"{baseUrl}BlockedIpaddresses";
            var response = await httpClient.GetAsync(requestUri);

            List<BlockedIpAddress>? blockedIpaddresses = await HelperMethods.ProcessResponse<List<BlockedIpAddress>?>(response);

            return blockedIpaddresses;
        }
    }
}
