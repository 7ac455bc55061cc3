/*
 * Requests aggregated records for an operator, an optional company and a period from the web API
 * whose base address is configured under ResellerAPI, and deserializes the JSON body into a
 * response wrapper.
 */
using CashReseller.Contracts.DTOs;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Reseller.Repositories
{
    public class AggregatedRepository : IAggregatedRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public AggregatedRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["ResellerAPI"];
        }

        public async Task<ResponseDTO<List<AggregatedDTO>>> GetAggregated(int wlOperatorId, int? companyId, DateTime period)
        {
            // apiUrl is joined without a separator, so it must end in a slash. Operator 5 with
            // company 12 yields Aggregated/5/12, and without a company it yields Aggregated/5.
            string companyFilter = companyId.HasValue ? $"/{companyId}" : "";
            string url = $"{apiUrl}Aggregated/{wlOperatorId}"+ companyFilter
                + $"?period=" + period.ToString("yyyy-MM-dd");

            HttpResponseMessage resposne = await client.GetAsync(url);

            return await resposne.Content.ReadFromJsonAsync<ResponseDTO<List<AggregatedDTO>>>();
        }
    }
}
