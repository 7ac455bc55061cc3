/*
 * Fetches the economic job log for an operator and a period, filtered on whether jobs have ended,
 * and reads the JSON reply whatever the status.
 */
using CommonDTO;
using Economics.Contracts.DTOs;

using Microsoft.Extensions.Configuration;

using System.Net.Http.Json;

namespace ApiClients.EconomicAPI
{
    public class EconomicJobLogClient : IEconomicJobLogClient
    {
        private readonly HttpClient _client;
        private readonly string  apiUrl;

        public EconomicJobLogClient(HttpClient client,IConfiguration configuration)
        {
            _client = client;
            apiUrl = configuration["EconomicAPI"];
        }

        public async Task<ResponseDTO<List<EconomicJobLogDTO>>> GetEconomicJobLog(int wl, DateTime period,bool ended)
        {
            // The date keeps only year, month and day, and the bool is written as True or False by
            // its ToString.
            var response = await _client.GetAsync($"{apiUrl}EconomicJobLog/{wl}?period={period.ToString("yyyy-MM-dd")}&ended={ended}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<EconomicJobLogDTO>>>();
        }
    }
}
