/*
 * Lists the import logs for one operator and period, and asks the reseller API to rerun
 * normalization for a single log.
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
    public class ImportLogRepository : IImportLogRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public ImportLogRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["ResellerAPI"];
        }

        public async Task<ResponseDTO<List<ImportLogDTO>>> GetImportLogs(int wlOperatorId, DateTime period)
        {
            // The period is sent as four-digit year, month and day only; the time of day is
            // dropped, so any moment within one day selects the same logs.
            var url = $"{apiUrl}ImportLogs/{wlOperatorId}?period={period.ToString("yyyy-MM-dd")}";
            var resposne = await client.GetAsync(url);
            var result = await resposne.Content.ReadFromJsonAsync<ResponseDTO<List<ImportLogDTO>>>();

            return result;
        }

        public async Task<ResponseDTO> ReNormalize(int wlOperatorId, int importLogId)
        {
            var url = $"{apiUrl}ImportLogs/{wlOperatorId}/{importLogId}";
            // A PUT with no body; the operator and log ids in the path make up the whole request.
            var request = new HttpRequestMessage(HttpMethod.Put, url);
            var resposne = await client.SendAsync(request);
            // Read as a list envelope but returned as the non-generic ResponseDTO, so callers see
            // only that type's members.
            var result = await resposne.Content.ReadFromJsonAsync<ResponseDTO<List<ImportLogDTO>>>();

            return result;
        }
    }
}
