/*
 * Fetches the list of payment terms for one operator from the Economic service. The URL is the
 * configured root plus PaymentTerms and the id, and the reply is deserialized into a ResponseDTO
 * without a status check.
 */
using CommonDTO;
using Economic.ThirdPartyModels.Models;
using Microsoft.Extensions.Configuration;

using System.Net.Http.Headers;
using System.Net.Http.Json;

namespace ApiClients.EconomicAPI
{
    public partial class EconomicPaymentTermsClient : IEconomicPaymentTermsClient
    {
        private readonly HttpClient httpClient;
        private readonly string apiUrl;
        public EconomicPaymentTermsClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            apiUrl = configuration["EconomicAPI"];
        }

        public async Task<ResponseDTO<List<EconomicPaymentTerm>>> GetPaymentTerms(int wl)
        {
            var response = await httpClient.GetAsync($"{apiUrl}PaymentTerms/{wl}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<EconomicPaymentTerm>>>();
        }
    }
}
