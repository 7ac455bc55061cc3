/*
 * Fetches a company's synchronization logs over HTTP. The constructor builds the base path once
 * from configuration, and each call adds the versioned route and the company id, then hands the
 * response body to GetResponse.
 */
using CommonDTO;
using HubSpot.Extensions;
using HubSpot.Interfaces.Repositories;
using HubSpotIntegration.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace HubSpot.Repositories
{
    /// <summary>
    /// Reads a company's synchronisation runs from X/HubSpot/v1/SynchronizationLogs/{companyId}.
    /// </summary>
    public class SynchronizationLogRepository : ISynchronizationLogRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public SynchronizationLogRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // A missing setting gives null from the configuration indexer, and the concatenation
            // then leaves just "/HubSpot".
            this.apiUrl = configuration["ipofficeGatewayUrl"] + "/HubSpot";
        }

        public async Task<ResponseDTO<List<SynchronizationLogDTO>>> GetSynchronizationLogs(int companyId)
        {
            // For companyId 42 the request goes to apiUrl followed by
            // "/v1/SynchronizationLogs/42".
            var response = await client.GetAsync(string.Format("{0}/v1/SynchronizationLogs/{1}", apiUrl, companyId));
            return await response.Content.GetResponse<List<SynchronizationLogDTO>>();
        }
    }
}
