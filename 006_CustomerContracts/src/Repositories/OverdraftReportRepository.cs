/*
 * Client for the overdraft endpoints under "api/Overdrafts" on the service named by the
 * "contractRatingUrl" setting. IConfiguration keys are case-insensitive, so this matches
 * "ContractRatingUrl" used elsewhere. Most methods send one request and parse the body as a
 * ResponseDTO whatever the status code. The filtered list throws on a non-success status instead.
 * The two PDF calls branch: on failure they parse a JSON ResponseDTO, and on success they copy the
 * raw bytes into a MemoryStream. Dates go out as yyyy-MM-dd, which drops the time of day.
 */
using CommonDTO;

using ContractRating.Contracts.DTOs;
using ContractRating.Contracts.Enums;

using CustomerContracts.Interfaces.Repositories;

using Microsoft.Extensions.Configuration;

using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace CustomerContracts.Repositories
{
    public class OverdraftReportRepository : IOverdraftReportRepository
    {
        private readonly HttpClient client;
        private readonly string? apiUrl;

        public OverdraftReportRepository(IConfiguration configuration, HttpClient client)
        {
            this.client = client;
            apiUrl = configuration["contractRatingUrl"];
        }

        /// <summary>
        /// Optional filters are appended only when they have a value, and enums are sent as their
        /// numeric value. For example, a type whose value is 2 and a null status add only
        /// "&amp;overdraftType=2".
        /// </summary>
        public async Task<ResponseDTO<List<OverdraftReportDTO>>> GetOverdraftReports(int wlOperatorId, DateTime period, OverdraftType? type, OverdraftReportStatus? status)
        {
            string url = $"{apiUrl}api/Overdrafts/{wlOperatorId}?period={period:yyyy-MM-dd}";
            if (type.HasValue)
            {
                url += $"&overdraftType={(int)type.Value}";
            }

            if (status.HasValue)
            {
                url += $"&status={(int)status.Value}";
            }

            var response = await client.GetAsync(url);

            // This is the only method here that throws on a non-success status. The message
            // carries the enum name, such as "Server failed with code: NotFound".
            if(!response.IsSuccessStatusCode)
            {
                string errorStr = "Server failed with code: " + response.StatusCode.ToString();
                throw new Exception(errorStr);
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<OverdraftReportDTO>>>();
        }

        /// <summary>
        /// This overload returns a single report for one company and period, not a list.
        /// </summary>
        public async Task<ResponseDTO<OverdraftReportDTO>> GetOverdraftReports(int wlOperatorId, int companyId, DateTime period)
        {
            var response = await client.GetAsync($"{apiUrl}api/Overdrafts/{wlOperatorId}/{companyId}?period={period:yyyy-MM-dd}");

            return await response.Content.ReadFromJsonAsync<ResponseDTO<OverdraftReportDTO>>();
        }
        public async Task<ResponseDTO<OverdraftReportDTO>> GetOverdraftReport(int wlOperatorId, int companyId, int overdraftReportId)
        {
            var response = await client.GetAsync($"{apiUrl}api/Overdrafts/{wlOperatorId}/{companyId}/{overdraftReportId}");

            return await response.Content.ReadFromJsonAsync<ResponseDTO<OverdraftReportDTO>>();
        }

        /// <summary>
        /// On failure the error body is parsed as JSON. On success the payload is treated as raw
        /// PDF bytes.
        /// </summary>
        public async Task<ResponseDTO<MemoryStream>> GetOverdraftPDF(int wlOperatorId, int companyId, int overdraftReportId)
        {
            var response = await client.GetAsync($"{apiUrl}api/Overdrafts/{wlOperatorId}/{companyId}/{overdraftReportId}/pdf");
            if(!response.IsSuccessStatusCode)
            {
                return await response.Content.ReadFromJsonAsync<ResponseDTO<MemoryStream>>();
            }

            // The whole PDF is buffered in memory. The returned stream belongs to the caller, who
            // must dispose it.
            var stream = new MemoryStream();
            await response.Content.CopyToAsync(stream);
            stream.Position = 0;

            // The stream is left open and rewound, so the caller can read it from the start.
            return new ResponseDTO<MemoryStream>(stream);
        }

        public async Task<ResponseDTO<OverdraftReportPDFDTO>> GetOverdraftPDFInfo(int wlOperatorId, int companyId, int overdraftReportId)
        {
            var response = await client.GetAsync($"{apiUrl}api/Overdrafts/{wlOperatorId}/{companyId}/{overdraftReportId}/pdf/Info");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<OverdraftReportPDFDTO>>();
        }

        /// <summary>
        /// The ids go in a PUT body as a JSON array, such as [4,9]. The success and failure
        /// handling matches GetOverdraftPDF.
        /// </summary>
        public async Task<ResponseDTO<MemoryStream>> GetOverdraftPDFCombined(int wlOperatorId, List<int> overdraftReportIds)
        {
            string url = $"{apiUrl}api/Overdrafts/{wlOperatorId}/pdf/combined";
            var response = await client.PutAsJsonAsync(url, overdraftReportIds);
            if (!response.IsSuccessStatusCode)
            {
                return await response.Content.ReadFromJsonAsync<ResponseDTO<MemoryStream>>();
            }

            var stream = new MemoryStream();
            await response.Content.CopyToAsync(stream);
            stream.Position = 0;
            return new ResponseDTO<MemoryStream>(stream);
        }

        public async Task<ResponseDTO<OverdraftReportsDTO>> GetOverdraftStatistics(int wlOperatorId, DateTime startPeriod, DateTime endPeriod)
        {
            // The dates are sent as yyyy-MM-dd, as the other calls do.
            var response = await client.GetAsync($"{apiUrl}api/Overdrafts/{wlOperatorId}/?startPeriod={startPeriod:yyyy-MM-dd}&endPeriod={endPeriod:yyyy-MM-dd}");

            return await response.Content.ReadFromJsonAsync<ResponseDTO<OverdraftReportsDTO>>();
        }

        public async Task<ResponseDTO> CreateOverdraftInvoices(int wlOperatorId, OverdraftInvoiceConfigDTO config)
        {
            // PostAsJsonAsync serializes config with web defaults (camelCase), unlike the manual
            // JsonSerializer calls in the other repositories.
            var response = await client.PostAsJsonAsync($"{apiUrl}api/Overdrafts/{wlOperatorId}", config);

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
        public async Task<ResponseDTO> DeleteOverdraftReport(int wlOperatorId, int companyId, int overdraftReportId)
        {
            // For example, operator 3, company 40 and report 9 give
            // "{apiUrl}api/Overdrafts/3/40/9".
            var response = await client.DeleteAsync($"{apiUrl}api/Overdrafts/{wlOperatorId}/{companyId}/{overdraftReportId}");

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
