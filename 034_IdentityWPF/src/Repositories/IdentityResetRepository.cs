/*
 * Reads and deletes scheduled password resets through the identity service, sending lists of ids
 * as JSON in POST bodies to the IdentityURL base address.
 */
using IdentityWPF.DTO;
using IdentityWPF.Repositories.Interfaces;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace IdentityWPF.Repositories
{
    public class IdentityResetRepository: IIdentityResetRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public IdentityResetRepository(HttpClient client, IConfiguration config)
        {
            this.client = client;
            this.apiUrl = config["IdentityURL"];
        }

        public async Task<List<PasswordResetSchedule>> GetPasswordSchedules(List<int> currentCompanyEmployeeIds)
        {
            var url = $"{apiUrl}/api/Identity/GetPasswordResetSchedule";

            // The employee id list goes in the request body as JSON. A non-success status returns
            // null rather than an empty list.
            HttpResponseMessage response = await client.PostAsJsonAsync(url, currentCompanyEmployeeIds);
            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            return await response.Content.ReadFromJsonAsync<List<PasswordResetSchedule>>();
        }

        public async Task<HttpResponseMessage> DeleteScheduledReset(List<int> ids)
        {
            var url = $"{apiUrl}/api/Identity/DeleteSchedulePasswordReset";

            // Deletion is also a POST carrying the ids. On success the raw response is returned
            // and on failure null, so a null check stands in for a status check.
            HttpResponseMessage response = await client.PostAsJsonAsync(url, ids);
            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            return response;
        }
    }
}
