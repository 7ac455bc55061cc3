/*
 * Asks the Economic service to refresh report data for a company over a month range of one year,
 * through a GET with every value in the path. Unlike the other clients, the reply goes to the
 * shared HelperMethods.ProcessResponse helper.
 */
using CommonDTO;
using Economic.ThirdPartyModels.Models;
using Microsoft.Extensions.Configuration;
using System.Net.Http.Json;

namespace ApiClients.EconomicAPI
{
    public class EconomicReportClient : IEconomicReportClient
    {
        private readonly HttpClient httpClient;
        private readonly string apiUrl;
        public EconomicReportClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            apiUrl = configuration["EconomicAPI"];
        }

        public async Task<bool> UpdateData(int wloperatorId, int companyId, int year, int monthFrom, int monthTo)
        {
            var response = await httpClient.GetAsync($"{apiUrl}EconomicReport/{wloperatorId}/{companyId}/{year}/{monthFrom}/{monthTo}");
            return await HelperMethods.ProcessResponse<bool>(response);
        }

    }
}
