/*
 * Fetches one company's incoming mobile call history for a whole-day date range from the
 * statistics service, reading the JSON body as a ResponseDTO list.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using Statistics.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.StatisticsAPI
{
    public class CallHistoryClient : ICallHistoryClient
    {
        private readonly HttpClient httpClient;
        private readonly string baseUrl;

        public CallHistoryClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            this.baseUrl  = configuration["StatisticsURL"];
        }

        public async Task<ResponseDTO<List<CallHistoryDTO>>> GetIncomingMobileCallHistoryByCompany(int companyID, DateTime fromDate, DateTime toDate)
        {
            string fromDateParam = fromDate.ToString("yyyy-MM-dd 00:00:00", CultureInfo.InvariantCulture);
            string toDateParam = toDate.ToString("yyyy-MM-dd 23:59:59", CultureInfo.InvariantCulture);

            // The dates go into the URL as formatted, with their space and colons left unescaped;
            // the range runs from midnight of fromDate through 23:59:59 of toDate.
            string requestURL = string.Format("{0}/api/v1/Callhistory/IncomingMobileCallHistoryByCompany?companyID={1}&fromDate={2}&toDate={3}",
                baseUrl, companyID, fromDateParam, toDateParam);
            var res  = await httpClient.GetAsync(requestURL);
            // Failure returns null rather than a ResponseDTO with an error, so callers must check
            // for null before reading the result.
            if(!res.IsSuccessStatusCode)
            {
                return null;
            }
            return await res.Content.ReadFromJsonAsync<ResponseDTO<List<CallHistoryDTO>>>();
        }
    }
}
