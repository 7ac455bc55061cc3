/*
 * Fetches one currency by code for an operator from the Economic service and reads the JSON reply
 * whatever the status code.
 */
using CommonDTO;
using Economic.ThirdPartyModels.Models;
using Microsoft.Extensions.Configuration;
using System.Net.Http.Json;

namespace ApiClients.EconomicAPI
{
    public class EconomicCurrenciesClient : IEconomicCurrenciesClient
    {
        private readonly HttpClient httpClient;
        private readonly string apiUrl;

        public EconomicCurrenciesClient(HttpClient  httpClient,IConfiguration configuration)
        {
            this.httpClient = httpClient;
            apiUrl = configuration["EconomicAPI"];

        }

        public async Task<ResponseDTO<EconomicCurrency>> GetCurrencie(int wl, string code)
        {
            // The code comes before the operator id in this path and is inserted as is, so it must
            // not contain reserved URL characters.
            var response = await httpClient.GetAsync($"{apiUrl}Currencies/{code}/{wl}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<EconomicCurrency>>();

        }
    }
}
