/*
 * Fetches accounts and accounting-period entries from the service whose base address comes from
 * the "EconomicAPI" setting. Each call issues one GET and deserializes the JSON body straight into
 * a ResponseDTO wrapper. The base address is joined to the paths without a separator, so the
 * setting has to end with a slash.
 */
using CommonDTO;
using Economic.ThirdPartyModels.Models;
using Economics.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.EconomicAPI
{
    /// <summary>
    ///    API client for Eco
    /// </summary>
    public class EconomicAccountClient : IEconomicAccountClient
    {
        private readonly HttpClient httpClient;
        private readonly string apiUrl;

        public EconomicAccountClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            apiUrl = configuration["EconomicAPI"];
        }


        public async Task<ResponseDTO<List<EconomicEntry>>> GetAccountingPeriods(int wl, int accountNumber, int accountingYear, DateTime fromDate, DateTime endDate)
        {
            // Both dates go into the path as yyyy-MM-dd, which drops the time of day. The body is
            // deserialized whatever the status code.
            var response = await httpClient.GetAsync($"{apiUrl}Account/{wl}/AccountingPeriod/{accountNumber}/{accountingYear}/{fromDate.ToString("yyyy-MM-dd")}/{endDate.ToString("yyyy-MM-dd")}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<EconomicEntry>>>();
        }

        public async Task<ResponseDTO<List<EconomicAccount>>> GetAccounts(int wl)
        {
            var response = await httpClient.GetAsync($"{apiUrl}Account/{wl}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<EconomicAccount>>>();
        }
    }
}
