/*
 * Looks up a single porting line by number through the gateway's Portings endpoint over HTTP, and
 * decodes the response into a PortingLineDTO with the shared helper.
 */
using DDI.Interfaces.Repositories;
using Microsoft.Extensions.Configuration;
using PortingService.Contracts.DTOs;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients;
namespace DDI.Repositories
{
    public class PortingAPIRepository : IPortingAPIRepository
    {
        private readonly HttpClient client;
        private readonly string baseUrl;
        private readonly string servicePath;

        public PortingAPIRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // The gateway address comes from the same ipofficeGatewayUrl key that OCHAPIRepository
            // uses.
            baseUrl = configuration["ipofficeGatewayUrl"];
            servicePath = "Portings/v1/PortingLines";
        }
        public async Task<PortingLineDTO> GetPortingLine(string number)
        {
            // The number is placed as it is in the last path segment, so "123" requests
            // {base}/Portings/v1/PortingLines/123.
            var url = $"{baseUrl}/{servicePath}/{number}";
            var result = await client.GetAsync(url);
            var response = await HelperMethods.ProcessResponse<PortingLineDTO>(result);
            return response;
        }
    }
}
