/*
 * Fetches the support data record for one operator from the gateway's CloudFactory routes with a
 * single GET. A 401 or 403 becomes a locally built error envelope; otherwise the body is
 * deserialized as a SupportDataDTO envelope.
 */
using ApiClients.CloudFactoryAPI.Interfaces;
using CloudFactorySystem.Contracts.DTOs;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.CloudFactoryAPI
{
    public class SupportDataClient : ISupportDataClient
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public SupportDataClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["jalvanoGatewayUrl"] + "/integrations/cloudfactory";
        }

        public async Task<ResponseDTO<SupportDataDTO>> GetSupportData(int wlOperatorId)
        {
            // Operator 7 resolves to .../integrations/cloudfactory/v1/SupportData/7 under the
            // configured gateway base.
            var response = await client.GetAsync($"{apiUrl}/v1/SupportData/{wlOperatorId}");

            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                // The numeric status, 403 or 401, is kept in the ErrorDTO, and no body is read on
                // this path.
                return new ResponseDTO<SupportDataDTO>(new ErrorDTO((int)response.StatusCode, "No access to get support data"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<SupportDataDTO>>();
        }
    }
}
