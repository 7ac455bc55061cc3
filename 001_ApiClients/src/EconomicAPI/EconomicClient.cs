/*
 * Asks the Economic service whether a token is valid for one operator, economic system and app.
 * The service root comes from the "EconomicAPI" setting, and the reply body is read as JSON
 * whatever the HTTP status code.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;

using System.Net.Http.Json;

namespace ApiClients.EconomicAPI
{
    public class EconomicClient : IEconomicClient
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public EconomicClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["EconomicAPI"];
        }

        public async Task<ResponseDTO<bool>> ValidateTokenBySystem(int wlOperatorID, int economicSystemID, int appID)
        {
            var response = await client.GetAsync($"{apiUrl}EconomicService/ValidateTokenBySystem/{wlOperatorID}/{economicSystemID}/{appID}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<bool>>();
        }
    }
}
