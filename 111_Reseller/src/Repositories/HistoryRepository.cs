/*
 * Reads the change history of either an imported line or a mobile from the reseller API, keyed by
 * operator and record id, and returns the deserialized JSON response envelope.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using CashReseller.Contracts.DTOs;
using CommonDTO;
using Microsoft.Extensions.Configuration;

namespace Reseller.Repositories
{
    public class HistoryRepository : IHistoryRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public HistoryRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // Routes are appended directly to this value, so it needs a trailing slash: base B/
            // with operator 3 and import 42 gives B/Histories/3/imports/42.
            apiUrl = configuration["ResellerAPI"];
        }

        public async Task<ResponseDTO<List<Imported_LorvaNoHistoryDTO>>> GetImportedHistory(int wlOperatorId, int importedId)
        {
            var url = $"{apiUrl}Histories/{wlOperatorId}/imports/{importedId}";
            // The status code is not inspected; whatever body comes back is read as the envelope
            // type.
            var resposne = await client.GetAsync(url);
            var result = await resposne.Content.ReadFromJsonAsync<ResponseDTO<List<Imported_LorvaNoHistoryDTO>>>();

            return result;
        }

        public async Task<ResponseDTO<List<MobileHistoryDTO>>> GetMobileHistory(int wlOperatorId, int mobileId)
        {
            var url = $"{apiUrl}Histories/{wlOperatorId}/mobiles/{mobileId}";
            var resposne = await client.GetAsync(url);
            var result = await resposne.Content.ReadFromJsonAsync<ResponseDTO<List<MobileHistoryDTO>>>();

            return result;
        }
    }
}
