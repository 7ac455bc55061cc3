/*
 * Fetches aggregated rating figures for one company and period from the service named by the
 * contractRatingUrl setting.
 */
using CommonDTO;
using ContractRating.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace CustomerContracts.Repositories
{
    public class AggregatedRepository : IAggregatedRepository
    {
        private readonly HttpClient client;

        private readonly string apiUrl;

        public AggregatedRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["contractRatingUrl"];
        }

        public async Task<ResponseDTO<List<AggregatedDTO>>> GetAggregated(int companyId, DateTime period)
        {
            // apiUrl is joined without a separator, so the setting must end with a slash; the
            // period goes out as yyyy-MM-dd, dropping the time. The body is read as a ResponseDTO
            // whatever the status code.
            var response = await client.GetAsync($"{apiUrl}api/Aggregateds/{companyId}?period={period.ToString("yyyy-MM-dd")}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<AggregatedDTO>>>();
        }
    }
}
