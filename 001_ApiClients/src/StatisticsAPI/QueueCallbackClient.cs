/*
 * Asks the statistics service for a company's queue callback calls over a date range. The reply is
 * parsed only on a success status. Any other status yields a ResponseDTO built from an ErrorDTO
 * with code 0 and a fixed message, so callers get the same shape for both outcomes but lose the
 * real status.
 */
using ApiClients.StatisticsAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using Statistics.Contracts.DTOs;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.StatisticsAPI
{
    public class QueueCallbackClient : IQueueCallbackClient
    {
        readonly HttpClient client;
        readonly string baseUrl;
        public QueueCallbackClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["StatisticsURL"];
        }

        public async Task<ResponseDTO<System.Collections.Generic.List<QueueCallToCustomerDTO>>> GetQueueCalls(int companyId, DateTime fromDate, DateTime toDate)
        {
            // Only the date part of each argument is used: fromDate becomes the start of its day
            // and toDate the last second of its day, so 2024-03-05 14:20 to 2024-03-07 09:00 asks
            // for 2024-03-05T00:00:00 through 2024-03-07T23:59:59.
            string requestUri = $"{baseUrl}/api/v1/QueueCallbacks/{companyId}?fromDate={fromDate:yyyy-MM-dd'T00:00:00'}&toDate={toDate:yyyy-MM-dd'T23:59:59'}";
            HttpResponseMessage response = await client.GetAsync(requestUri);
            // The status code and any error body from the service are dropped here, not passed on.
            if (!response.IsSuccessStatusCode)
            {
                return new ResponseDTO<System.Collections.Generic.List<QueueCallToCustomerDTO>>(new ErrorDTO(0, "Could not load data"));
            }

            // If the body is the JSON literal null, ReadFromJsonAsync gives null and that null is
            // returned as is.
            ResponseDTO<System.Collections.Generic.List<QueueCallToCustomerDTO>> queueCalls = await response.Content.ReadFromJsonAsync<ResponseDTO<System.Collections.Generic.List<QueueCallToCustomerDTO>>>();
            return queueCalls;
        }
    }
}
