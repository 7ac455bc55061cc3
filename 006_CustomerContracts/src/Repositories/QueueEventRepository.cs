/*
 * Starts a bulk overdraft-rating run by posting the rating config to the "ContractRatingUrl"
 * service, and reports only whether the request succeeded.
 */
using ContractRating.Contracts.DTOs;
using ContractRating.Contracts.Enums;
using CustomerContracts.Interfaces.Repositories;


using Microsoft.Extensions.Configuration;

using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;

namespace CustomerContracts.Repositories
{
    public class QueueEventRepository : IQueueEventRepository
    {
        private readonly HttpClient client;
        private readonly string? apiUrl;

        public QueueEventRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["ContractRatingUrl"];
        }

        public async Task<bool> StartOverdraftRatingEvent(StartRatingConfigDTO ratingConfig, DateTime period)
        {
            // Only the date part of period is sent, as yyyy-MM-dd.
            string url = apiUrl + "api/Queues/StartOverdraftRating/Bulk?period=" + period.ToString("yyyy-MM-dd");

            var response = await client.PostAsJsonAsync(url, ratingConfig);

            // Any 2xx status yields true and the body is ignored. Error statuses yield false with
            // no detail, while network failures still throw HttpRequestException.
            return response.IsSuccessStatusCode;
        }
    }
}
