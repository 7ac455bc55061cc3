/*
 * Fetches the normalized rows for one operator and period from the reseller API and returns the
 * response envelope.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using CashReseller.Contracts.DTOs;
using CommonDTO;
using Microsoft.Extensions.Configuration;

namespace Reseller.Repositories
{
    public class NormalizedRepository : INormalizedRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public NormalizedRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["ResellerAPI"];
        }

        public async Task<ResponseDTO<List<NormalizedDTO>>> GetNormalized(int wlOperatorId, DateTime period)
        {
            // The period is sent as its date part only, so any time within one day selects the
            // same rows; apiUrl needs a trailing slash before Normalized.
            var url = $"{apiUrl}Normalized/{wlOperatorId}?period={period.ToString("yyyy-MM-dd")}";
            var resposne = await client.GetAsync(url);
            var result = await resposne.Content.ReadFromJsonAsync<ResponseDTO<List<NormalizedDTO>>>();

            return result;
        }
    }
}
