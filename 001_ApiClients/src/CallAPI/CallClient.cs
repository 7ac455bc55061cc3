/*
 * Fetches one company's active calls with a single GET and leaves status handling and decoding to
 * HelperMethods.ProcessResponseDTO.
 */
using System.Net.Http.Json;
using ApiClients.CallAPI.Interfaces;
using CallControllerService.Contracts.DTOs;
using CommonDTO;
using Microsoft.Extensions.Configuration;

namespace ApiClients.CallAPI
{
    /// <summary>
    /// Client for the call controller, reached through the gateway address in "jalvanoGatewayUrl".
    /// </summary>
    public class CallClient : ICallClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public CallClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.baseUrl = configuration["jalvanoGatewayUrl"];
        }


        public async Task<ResponseDTO<List<ActiveCallDTO>>> GetActiveCalls(int companyId)
        {
            // For company 12 this is the gateway address followed by "/Calls/v1/Calls/12".
            string url = $"{baseUrl}/Calls/v1/Calls/{companyId}";

            var response = await client.GetAsync(url);

            return await HelperMethods.ProcessResponseDTO<List<ActiveCallDTO>>(response);
        }
    }
}
