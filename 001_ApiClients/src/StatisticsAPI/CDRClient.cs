/*
 * Fetches six kinds of call-detail-record reports for one company and date range from the
 * statistics service over HTTP. Each public method builds a GET URL under
 * {StatisticsURL}/api/CDR/{companyId}/ with its own report segment and the same whole-day
 * dateFrom/dateTo query, sends it through the shared HttpClient, and reads the JSON body as a
 * ResponseDTO wrapping a list. A non-success status never throws; it becomes a ResponseDTO
 * carrying an ErrorDTO, so callers inspect the DTO rather than catching exceptions. No state
 * changes after construction, so the methods can be called in any order.
 */
using ApiClients.StatisticsAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using Statistics.Contracts.DTOs.StoredProcedure;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.StatisticsAPI
{
    public class CDRClient : ICDRClient
    {
        /// <summary>
        /// Supplied through the constructor; every report request goes through it, so its base
        /// address, default headers and timeout apply to all six calls.
        /// </summary>
        private readonly HttpClient client;
        /// <summary>
        /// Read once from configuration; a missing StatisticsURL key leaves it null, which
        /// interpolates as empty and yields a URI that starts with /api.
        /// </summary>
        private readonly string baseUrl;

        public CDRClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["StatisticsURL"];
        }

        public async Task<ResponseDTO<List<CDRCallDurationReportDTO>>> GetCDRCallDurationReports(int companyId, DateTime dateFrom, DateTime dateTo)
        {
            // The literal T and times fix the range to whole days, ending at 23:59:59 of dateTo.
            var requestUri = $"{baseUrl}/api/CDR/{companyId}/CallDurations/?dateFrom={dateFrom:yyyy-MM-dd'T00:00:00'}&dateTo={dateTo:yyyy-MM-dd'T23:59:59'}";
            var response = await client.GetAsync(requestUri);
            // Any non-2xx status, such as 404 or 500, becomes an ErrorDTO with code 0 and a fixed
            // message; the response body is not read, so any error detail from the server is
            // dropped.
            if (!response.IsSuccessStatusCode)
            {
                return new ResponseDTO<List<CDRCallDurationReportDTO>>(new ErrorDTO(0, "Could not load data"));
            }
            // On success the body must already have the ResponseDTO shape; malformed JSON surfaces
            // as an exception from the deserializer rather than as an ErrorDTO.
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CDRCallDurationReportDTO>>>();
        }
        public async Task<ResponseDTO<List<CDRConcurrentCallReportDTO>>> GetCDRConcurrentCallReports(int companyId, DateTime dateFrom, DateTime dateTo)
        {
            // Same request and error pattern as GetCDRCallDurationReports; only the
            // ConcurrentCalls segment and the DTO type differ, so a change to the date format has
            // to be made in all six methods.
            var requestUri = $"{baseUrl}/api/CDR/{companyId}/ConcurrentCalls/?dateFrom={dateFrom:yyyy-MM-dd'T00:00:00'}&dateTo={dateTo:yyyy-MM-dd'T23:59:59'}";
            var response = await client.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                return new ResponseDTO<List<CDRConcurrentCallReportDTO>>(new ErrorDTO(0, "Could not load data"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CDRConcurrentCallReportDTO>>>();
        }

        public async Task<ResponseDTO<List<CDRInboundCallReportDTO>>> GetCDRInboundCallReports(int companyId, DateTime dateFrom, DateTime dateTo)
        {
            var requestUri = $"{baseUrl}/api/CDR/{companyId}/InboundCalls/?dateFrom={dateFrom:yyyy-MM-dd'T00:00:00'}&dateTo={dateTo:yyyy-MM-dd'T23:59:59'}";
            var response = await client.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                return new ResponseDTO<List<CDRInboundCallReportDTO>>(new ErrorDTO(0, "Could not load data"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CDRInboundCallReportDTO>>>();
        }

        public async Task<ResponseDTO<List<CDRMobileCallReportDTO>>> GetCDRMobileCallReports(int companyId, DateTime dateFrom, DateTime dateTo)
        {
            var requestUri = $"{baseUrl}/api/CDR/{companyId}/MobileCalls/?dateFrom={dateFrom:yyyy-MM-dd'T00:00:00'}&dateTo={dateTo:yyyy-MM-dd'T23:59:59'}";
            var response = await client.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                return new ResponseDTO<List<CDRMobileCallReportDTO>>(new ErrorDTO(0, "Could not load data"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CDRMobileCallReportDTO>>>();
        }

        public async Task<ResponseDTO<List<CDRTotalAgentDataReportDTO>>> GetCDRTotalAgentDataReports(int companyId, DateTime dateFrom, DateTime dateTo)
        {
            var requestUri = $"{baseUrl}/api/CDR/{companyId}/TotalAgentData/?dateFrom={dateFrom:yyyy-MM-dd'T00:00:00'}&dateTo={dateTo:yyyy-MM-dd'T23:59:59'}";
            var response = await client.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                return new ResponseDTO<List<CDRTotalAgentDataReportDTO>>(new ErrorDTO(0, "Could not load data"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CDRTotalAgentDataReportDTO>>>();
        }
        public async Task<ResponseDTO<List<CDRNumberOfCallReportDTO>>> GetCDRNumberOfCallReports(int companyId, DateTime dateFrom, DateTime dateTo)
        {
            var requestUri = $"{baseUrl}/api/CDR/{companyId}/NumberOfCalls/?dateFrom={dateFrom:yyyy-MM-dd'T00:00:00'}&dateTo={dateTo:yyyy-MM-dd'T23:59:59'}";
            var response = await client.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                return new ResponseDTO<List<CDRNumberOfCallReportDTO>>(new ErrorDTO(0, "Could not load data"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CDRNumberOfCallReportDTO>>>();
        }
    }
}
