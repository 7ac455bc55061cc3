/*
 * Triggers a company create-or-update and an e-invoicing update on the Economic service through
 * PUT calls with no body. Both methods hand the raw reply to the shared GetResponse extension
 * instead of reading JSON themselves.
 */
using CommonDTO;
using CommonDTO.Extensions;
using Microsoft.Extensions.Configuration;

namespace ApiClients.EconomicAPI
{
    public class EconomicCompanyClient : IEconomicCompanyClient
    {
        private readonly HttpClient client;

        private readonly string apiUrl;

        public EconomicCompanyClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // The configured root is joined to each path with no separator, so it must end with a
            // slash.
            apiUrl = configuration["EconomicAPI"];
        }

        public async Task<ResponseDTO> CreateOrUpdateCompany(int wlOperatorId, int companyId)
        {
            var response = await client.PutAsync($"{apiUrl}Company/{wlOperatorId}/{companyId}", null);
            return await response.GetResponse();
        }

        public async Task<ResponseDTO> UpdateCompanyEInvoicing(int wlOperatorId, int companyId)
        {
            var response = await client.PutAsync($"{apiUrl}Company/{wlOperatorId}/{companyId}/EInvoicing", null);
            return await response.GetResponse();
        }
    }
}
