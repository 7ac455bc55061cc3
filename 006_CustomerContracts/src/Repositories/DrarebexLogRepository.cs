/*
 * Reads rating run logs and progress from the ContractRatingUrl service through the api/Log
 * routes. Each method builds a GET URL and passes the response to GetResponse, which deserializes
 * it with Newtonsoft.Json into a bare DTO rather than a ResponseDTO wrapper.
 */
using System.Collections.Generic;
using ContractRating.Contracts.DTOs;
using System.Threading.Tasks;
using System.Net.Http;
using Microsoft.Extensions.Configuration;
using System.Net;
using Newtonsoft.Json;
using System;

namespace CustomerContracts.Repositories
{
    public class DrarebexLogRepository : IDrareBexLogRepository
    {
        private readonly HttpClient client;

        private readonly string apiUrl;

        public DrarebexLogRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // Configuration keys are case-insensitive, so this reads the same setting as
            // contractRatingUrl in the other repositories.
            apiUrl = configuration["ContractRatingUrl"];
        }

        public async Task<List<RatingLogDTO>> GetRatingLogs(DateTime period)
        {
            string url = apiUrl + "api/Log/GetRatingsForPeriod?period=" + period.ToString("yyyy-MM-dd");
            var response = await client.GetAsync(url);
            var logs = await GetResponse<List<RatingLogDTO>>(response);
            return logs;
        }

        public async Task<List<RatingLogCompanyDTO>> GetCompanyLogs(int ratingId, bool showOnlyFailed)
        {
            // bool.ToString gives True or False, which becomes the query value.
            var url = $"{apiUrl}api/Log/GetCompanyLogs?ratingId={ratingId}&showOnlyFailed={showOnlyFailed.ToString()}";
            var response = await client.GetAsync(url);
            var logs = await GetResponse<List<RatingLogCompanyDTO>>(response);
            return logs;
        }

        public async Task<RatingProgressDTO> GetOverallProgress()
        {
            var url = $"{apiUrl}api/Log/OverallProgress";
            var response = await client.GetAsync(url);
            var log = await GetResponse<RatingProgressDTO>(response);
            return log;
        }

        public async Task<RatingProgressDTO> GetProgress(int ratingId)
        {
            var url = $"{apiUrl}api/Log/Progress?ratingId={ratingId}";
            var response = await client.GetAsync(url);
            var log = await GetResponse<RatingProgressDTO>(response);
            return log;
        }

        /// <summary>
        /// A 400 response is still deserialized, so its JSON body reaches the caller as T; any
        /// other non-success status throws HttpRequestException before the body is read.
        /// </summary>
        private async Task<T> GetResponse<T>(HttpResponseMessage response)
        {
            if (response.StatusCode != HttpStatusCode.BadRequest)
            {
                response.EnsureSuccessStatusCode();
            }

            string jsonString = await response.Content.ReadAsStringAsync();
            T result = JsonConvert.DeserializeObject<T>(jsonString);
            return result;
        }
    }
}
