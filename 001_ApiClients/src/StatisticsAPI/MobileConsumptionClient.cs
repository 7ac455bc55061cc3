/*
 * Fetches the mobile consumption lines for one company and one mobile number over a date range
 * from the statistics service.
 */
using ApiClients.StatisticsAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using Statistics.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.StatisticsAPI
{
    public class MobileConsumptionClient : IMobileConsumptionClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public MobileConsumptionClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.baseUrl = configuration["StatisticsURL"];
        }

        public async Task<ResponseDTO<List<MobileConsumptionLineDTO>>> GetMobileConsumptions(int companyId, string mobileNumber, DateTime fromDate, DateTime toDate)
        {
            // The mobile number is escaped, so a leading '+' reaches the server as '+', not as a
            // space. Dates are sent without a time part.
            var requestUri =
                $"{baseUrl}/api/v1/MobileConsumptions/{companyId}?mobileNumber={Uri.EscapeDataString(mobileNumber ?? string.Empty)}&fromDate={fromDate:yyyy-MM-dd}&toDate={toDate:yyyy-MM-dd}";
            var response = await client.GetAsync(requestUri);
            // A failing status returns a new ResponseDTO built with its parameterless constructor
            // instead of null, so this path never hands callers null.
            if (!response.IsSuccessStatusCode)
            {
                var kek = await response.Content.ReadAsStringAsync();
                return new ResponseDTO<List<MobileConsumptionLineDTO>>();
            }

            // On success the body is deserialized directly; a null mobileNumber was sent as an
            // empty value rather than left out of the query.
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<MobileConsumptionLineDTO>>>();
        }
    }
}
