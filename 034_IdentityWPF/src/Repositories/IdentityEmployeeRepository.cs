/*
 * Queries the identity service for active employees not yet migrated into identity, returned
 * either as a JSON list or as an exported stream. Both methods build the same query string, always
 * with wlOperatorID and with companyId only when it is supplied. The two methods report failure
 * differently, one with an empty list and one with null.
 */
using IdentityService.DTO;
using IdentityWPF.Repositories.Interfaces;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace IdentityWPF.Repositories
{
    public class IdentityEmployeeRepository: IIdentityEmployeeRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public IdentityEmployeeRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.apiUrl = configuration["IdentityURL"];
        }

        public async Task<List<EmployeeWithCompanyDTO>> GetActiveEmployeesNotClosedNotInIdentity(int wlOperatorId, int? companyId)
        {
            string url = $"{apiUrl}/api/Identity/GetEmployeesNotMigrated?wlOperatorID={wlOperatorId}";

            if (companyId.HasValue)
            {
                // Example: operator 5 and company 12 give
                // ...GetEmployeesNotMigrated?wlOperatorID=5&companyId=12. With no company, the
                // second parameter is left out.
                url += $"&companyId={companyId.Value}";
            }

            HttpResponseMessage response = await client.GetAsync(url);
            if (!response.IsSuccessStatusCode)
            {
                // A failed request yields an empty list, not null, so callers can enumerate the
                // result directly.
                return new List<EmployeeWithCompanyDTO>();
            }

            return await response.Content.ReadFromJsonAsync<List<EmployeeWithCompanyDTO>>();
        }

        public async Task<MemoryStream> ExportActiveEmployeesNotClosedNotInIdentity(int wlOperatorId, int? companyId)
        {
            string url = $"{apiUrl}/api/Identity/GetEmployeesNotMigrated/Export?wlOperatorID={wlOperatorId}";

            if (companyId.HasValue)
            {
                url += $"&companyId={companyId.Value}";
            }

            HttpResponseMessage response = await client.GetAsync(url);
            if (!response.IsSuccessStatusCode)
            {
                // Here failure is reported as null instead, so callers must check before reading.
                return null;
            }

            var stream = new MemoryStream();
            await response.Content.CopyToAsync(stream);
            // Rewinds after the copy, because CopyToAsync leaves the position at the end and a
            // reader would otherwise see no data. The caller owns the returned stream.
            stream.Position = 0;

            return stream;
        }
    }
}
