/*
 * Fetches telephony statistics from an HTTP API whose base address comes from the "StatisticsURL"
 * configuration key, read once in the constructor. GetTeleStatistics builds the query from the
 * report type as an integer, repeated wlOperators parameters and the date range, then returns the
 * parsed ResponseDTO or a failed one built from the status code.
 */
using Microsoft.Extensions.Configuration;
using Statistics.Contracts.DTOs;
using Statistics.Contracts.Enums;
using Statistics.Interfaces.Repositories;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using CommonDTO;

namespace Statistics.Repositories
{
    public class TeleStatisticRepository : ITeleStatisticRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;
        public TeleStatisticRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["StatisticsURL"];
        }

        public async Task<ResponseDTO<List<TeleStatisticDTO>>> GetTeleStatistics(TeleStatisticType type, List<int> wlOperators, System.DateTime startTime, System.DateTime endTime)
        {
            // Each operator becomes its own wlOperators pair joined by &; for example, [3, 7]
            // gives "wlOperators=3&wlOperators=7".
            string wlParameters = "";
            foreach (int wlOperator in wlOperators)
            {
                if (string.IsNullOrEmpty(wlParameters) == false)
                {
                    wlParameters += "&";
                }
                wlParameters += $"wlOperators={wlOperator}";
            }

            // Start and end times are sent as yyyy-MM-dd, so the time of day is dropped and only
            // the dates reach the API.
            HttpResponseMessage response = await client.GetAsync($"{apiUrl}/api/v1/TeleStatistics?teleType={(int)type}&{wlParameters}&startTime={startTime.ToString("yyyy-MM-dd")}&endTime={endTime.ToString("yyyy-MM-dd")}");
            // A failing status with a JSON body is still read as a ResponseDTO; a failing status
            // with any other body is returned as a failed ResponseDTO carrying the status code.
            if (!response.IsSuccessStatusCode && response.Content.Headers.ContentType?.MediaType?.Contains("json") != true)
            {
                return new ResponseDTO<List<TeleStatisticDTO>>(new ErrorDTO((int)response.StatusCode, response.ReasonPhrase));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<TeleStatisticDTO>>>();
        }
    }
}
