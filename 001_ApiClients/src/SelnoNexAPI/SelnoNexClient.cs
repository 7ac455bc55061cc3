using Microsoft.Extensions.Configuration;
using SelnoNex.Contracts.DTOs;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace ApiClients.SelnoNexAPI
{
    /// <summary>
    /// Client for the SelnoNex connected-clients endpoint. Unlike the offer clients, it returns the
    /// bare list rather than a ResponseDTO.
    /// </summary>
    public class SelnoNexClient : ISelnoNexClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;
        private readonly string servicePath;

        public SelnoNexClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.baseUrl = configuration["selnoNexUrl"];
            // The service path has no leading slash because the URL joins it with a "/", so
            // "selnoNexUrl" must not end in a slash.
            this.servicePath = "api/v1/ConnectedClients";
        }

        public async Task<List<ConnectedClientDTO>> GetConnectedClients(int wlOperatorId, int companyId)
        {
            var url = $"{baseUrl}/{servicePath}?wlOperatorId={wlOperatorId}&companyId={companyId}";
            var result = await client.GetAsync(url);
            // HelperMethods.ProcessResponse owns how the status and body are handled, so no status
            // check is done here.
            return await HelperMethods.ProcessResponse<List<ConnectedClientDTO>>(result);
        }
    }
}
