/*
 * Wraps the statistics service's queue report endpoints, one method per report kind, all sharing
 * one HttpClient and a base address read in the constructor. Each method builds a URL under
 * /api/v1/QueueReports/{companyId}/ with the report name as the last path segment and sends one
 * GET. On success it deserializes the body as a ResponseDTO holding a list of that report's rows;
 * on a non-success status it returns a ResponseDTO built from ErrorDTO code 0 and one fixed
 * message. The first three methods pass the queue as extension and take no dates, while the others
 * pass it as queue plus a whole-day date range.
 */
using ApiClients.StatisticsAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using Statistics.Contracts.DTOs;
using Statistics.Contracts.DTOs.StoredProcedure;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.StatisticsAPI
{
    /// <summary>
    /// Holds no state beyond the injected client and base address, so each method is independent of
    /// the others and of call order.
    /// </summary>
    public class QueueReportClient : IQueueReportClient
    {
        /// <summary>
        /// The injected client, shared by every report call. This class never disposes it.
        /// </summary>
        readonly HttpClient client;
        /// <summary>
        /// Read once in the constructor, so a later configuration change does not move existing
        /// instances.
        /// </summary>
        readonly string baseUrl;
        public QueueReportClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // Same configuration key as QueueCallbackClient, so both clients address the same
            // statistics service.
            baseUrl = configuration["StatisticsURL"];
        }
        /// <summary>
        /// Daily, hourly and agent reports take no dates, so the time span they cover is left to
        /// the service rather than set by this client.
        /// </summary>
        public async Task<ResponseDTO<System.Collections.Generic.List<QueueDailyReportDTO>>> GetDailyQueueReport(int companyId, string extension, int customServiceLevel)
        {
            // Company 5, queue 600 and service level 20 give
            // {baseUrl}/api/v1/QueueReports/5/Daily?extension=600&customServiceLevel=20.
            // customServiceLevel is sent as given, with no range check here.
            string requestUri = $"{baseUrl}/api/v1/QueueReports/{companyId}/Daily?extension={extension}&customServiceLevel={customServiceLevel}";
            HttpResponseMessage response = await client.GetAsync(requestUri);
            // Any non-2xx status, such as 404 or 500, takes this branch before the body is read,
            // so error bodies are never deserialized.
            if (!response.IsSuccessStatusCode)
            {
                // The error code 0 and the text are fixed, so the caller cannot tell which status
                // the service sent.
                return new ResponseDTO<System.Collections.Generic.List<QueueDailyReportDTO>>(new ErrorDTO(0, "Could not load data"));
            }

            // A success body that is the JSON literal null yields a null result rather than a
            // ResponseDTO, and invalid JSON throws.
            ResponseDTO<System.Collections.Generic.List<QueueDailyReportDTO>> queueReports = await response.Content.ReadFromJsonAsync<ResponseDTO<System.Collections.Generic.List<QueueDailyReportDTO>>>();
            return queueReports;
        }

        /// <summary>
        /// Same arguments and request shape as the daily report, with Hourly as the report segment.
        /// </summary>
        public async Task<ResponseDTO<System.Collections.Generic.List<QueueHourlyReportDTO>>> GetHourlyQueueReport(int companyId, string extension, int customServiceLevel)
        {
            string requestUri = $"{baseUrl}/api/v1/QueueReports/{companyId}/Hourly?extension={extension}&customServiceLevel={customServiceLevel}";
            HttpResponseMessage response = await client.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                return new ResponseDTO<System.Collections.Generic.List<QueueHourlyReportDTO>>(new ErrorDTO(0, "Could not load data"));
            }

            ResponseDTO<System.Collections.Generic.List<QueueHourlyReportDTO>> queueReports = await response.Content.ReadFromJsonAsync<ResponseDTO<System.Collections.Generic.List<QueueHourlyReportDTO>>>();
            return queueReports;
        }

        public async Task<ResponseDTO<System.Collections.Generic.List<QueueAgentReportDTO>>> GetAgentQueueReport(int companyId, string extension, int customServiceLevel)
        {
            // Same shape again with Agent. The three undated reports differ only in this segment
            // and in their row type.
            string requestUri = $"{baseUrl}/api/v1/QueueReports/{companyId}/Agent?extension={extension}&customServiceLevel={customServiceLevel}";
            HttpResponseMessage response = await client.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                return new ResponseDTO<System.Collections.Generic.List<QueueAgentReportDTO>>(new ErrorDTO(0, "Could not load data"));
            }

            ResponseDTO<System.Collections.Generic.List<QueueAgentReportDTO>> queueReports = await response.Content.ReadFromJsonAsync<ResponseDTO<System.Collections.Generic.List<QueueAgentReportDTO>>>();
            return queueReports;
        }

        /// <summary>
        /// From here on, the dated reports name the query parameter queue rather than extension,
        /// although the C# parameter is still called extension.
        /// </summary>
        public async Task<ResponseDTO<System.Collections.Generic.List<QueueAgentByDayReportDTO>>> GetQueueAgentByDayReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate)
        {
            // Only the calendar dates are sent: fromDate 2024-01-10 16:45 and toDate 2024-01-12
            // 08:00 become dateFrom=2024-01-10T00:00:00 and dateTo=2024-01-12T23:59:59, so both
            // end days are covered whole. A fromDate later than toDate is passed on unchecked.
            string requestUri = $"{baseUrl}/api/v1/QueueReports/{companyId}/AgentByDay?queue={extension}&customServiceLevel={customServiceLevel}&dateFrom={fromDate:yyyy-MM-dd'T00:00:00'}&dateTo={toDate:yyyy-MM-dd'T23:59:59'}";
            HttpResponseMessage response = await client.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                // Same fixed error as the undated reports.
                return new ResponseDTO<System.Collections.Generic.List<QueueAgentByDayReportDTO>>(new ErrorDTO(0, "Could not load data"));
            }

            ResponseDTO<System.Collections.Generic.List<QueueAgentByDayReportDTO>> queueReports = await response.Content.ReadFromJsonAsync<ResponseDTO<System.Collections.Generic.List<QueueAgentByDayReportDTO>>>();
            return queueReports;
        }

        /// <summary>
        /// The DNDAndPause report. From here to the end, each method repeats this dated pattern
        /// with only the segment and row type changed.
        /// </summary>
        public async Task<ResponseDTO<System.Collections.Generic.List<QueueDNDAndPauseReportDTO>>> GetQueueDNDAndPauseReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate)
        {
            // The custom format ignores DateTime.Kind, so a UTC value and a local value with the
            // same date send the same day.
            string requestUri = $"{baseUrl}/api/v1/QueueReports/{companyId}/DNDAndPause?queue={extension}&customServiceLevel={customServiceLevel}&dateFrom={fromDate:yyyy-MM-dd'T00:00:00'}&dateTo={toDate:yyyy-MM-dd'T23:59:59'}";
            HttpResponseMessage response = await client.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                return new ResponseDTO<System.Collections.Generic.List<QueueDNDAndPauseReportDTO>>(new ErrorDTO(0, "Could not load data"));
            }

            ResponseDTO<System.Collections.Generic.List<QueueDNDAndPauseReportDTO>> queueReports = await response.Content.ReadFromJsonAsync<ResponseDTO<System.Collections.Generic.List<QueueDNDAndPauseReportDTO>>>();
            return queueReports;
        }

        public async Task<ResponseDTO<System.Collections.Generic.List<QueueHourBasedPrWeekdayReportDTO>>> GetQueueHourBasedPrWeekdayReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate)
        {
            // With the same arguments, this request differs from the Weekday one only in the
            // HourBasedPrWeekday segment.
            string requestUri = $"{baseUrl}/api/v1/QueueReports/{companyId}/HourBasedPrWeekday?queue={extension}&customServiceLevel={customServiceLevel}&dateFrom={fromDate:yyyy-MM-dd'T00:00:00'}&dateTo={toDate:yyyy-MM-dd'T23:59:59'}";
            HttpResponseMessage response = await client.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                return new ResponseDTO<System.Collections.Generic.List<QueueHourBasedPrWeekdayReportDTO>>(new ErrorDTO(0, "Could not load data"));
            }

            ResponseDTO<System.Collections.Generic.List<QueueHourBasedPrWeekdayReportDTO>> queueReports = await response.Content.ReadFromJsonAsync<ResponseDTO<System.Collections.Generic.List<QueueHourBasedPrWeekdayReportDTO>>>();
            return queueReports;
        }

        public async Task<ResponseDTO<System.Collections.Generic.List<QueueIncomingCallsReportDTO>>> GetQueueIncomingCallsReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate)
        {
            // For a one-day report, give fromDate and toDate the same date: both set to 2024-02-01
            // send 2024-02-01T00:00:00 to 2024-02-01T23:59:59.
            string requestUri = $"{baseUrl}/api/v1/QueueReports/{companyId}/IncomingCalls?queue={extension}&customServiceLevel={customServiceLevel}&dateFrom={fromDate:yyyy-MM-dd'T00:00:00'}&dateTo={toDate:yyyy-MM-dd'T23:59:59'}";
            HttpResponseMessage response = await client.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                return new ResponseDTO<System.Collections.Generic.List<QueueIncomingCallsReportDTO>>(new ErrorDTO(0, "Could not load data"));
            }

            ResponseDTO<System.Collections.Generic.List<QueueIncomingCallsReportDTO>> queueReports = await response.Content.ReadFromJsonAsync<ResponseDTO<System.Collections.Generic.List<QueueIncomingCallsReportDTO>>>();
            return queueReports;
        }

        public async Task<ResponseDTO<System.Collections.Generic.List<QueueIncomingNumbersReportDTO>>> GetQueueIncomingNumbersReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate)
        {
            // IncomingNumbers takes exactly the same parameters as IncomingCalls, so switching
            // between them changes only the path.
            string requestUri = $"{baseUrl}/api/v1/QueueReports/{companyId}/IncomingNumbers?queue={extension}&customServiceLevel={customServiceLevel}&dateFrom={fromDate:yyyy-MM-dd'T00:00:00'}&dateTo={toDate:yyyy-MM-dd'T23:59:59'}";
            HttpResponseMessage response = await client.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                return new ResponseDTO<System.Collections.Generic.List<QueueIncomingNumbersReportDTO>>(new ErrorDTO(0, "Could not load data"));
            }

            ResponseDTO<System.Collections.Generic.List<QueueIncomingNumbersReportDTO>> queueReports = await response.Content.ReadFromJsonAsync<ResponseDTO<System.Collections.Generic.List<QueueIncomingNumbersReportDTO>>>();
            return queueReports;
        }

        public async Task<ResponseDTO<System.Collections.Generic.List<QueueMonthlyReportDTO>>> GetQueueMonthlyReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate)
        {
            // The monthly report still takes day-level bounds. fromDate 2024-03-15 starts on that
            // day, because the client does not round to month boundaries.
            string requestUri = $"{baseUrl}/api/v1/QueueReports/{companyId}/Monthly?queue={extension}&customServiceLevel={customServiceLevel}&dateFrom={fromDate:yyyy-MM-dd'T00:00:00'}&dateTo={toDate:yyyy-MM-dd'T23:59:59'}";
            HttpResponseMessage response = await client.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                return new ResponseDTO<System.Collections.Generic.List<QueueMonthlyReportDTO>>(new ErrorDTO(0, "Could not load data"));
            }

            ResponseDTO<System.Collections.Generic.List<QueueMonthlyReportDTO>> queueReports = await response.Content.ReadFromJsonAsync<ResponseDTO<System.Collections.Generic.List<QueueMonthlyReportDTO>>>();
            return queueReports;
        }

        public async Task<ResponseDTO<System.Collections.Generic.List<QueuePeriodReportDTO>>> GetQueuePeriodReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate)
        {
            // A range spanning two months, such as 2024-01-20 to 2024-02-10, is sent as one pair
            // of bounds, not split per month.
            string requestUri = $"{baseUrl}/api/v1/QueueReports/{companyId}/Period?queue={extension}&customServiceLevel={customServiceLevel}&dateFrom={fromDate:yyyy-MM-dd'T00:00:00'}&dateTo={toDate:yyyy-MM-dd'T23:59:59'}";
            HttpResponseMessage response = await client.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                return new ResponseDTO<System.Collections.Generic.List<QueuePeriodReportDTO>>(new ErrorDTO(0, "Could not load data"));
            }

            ResponseDTO<System.Collections.Generic.List<QueuePeriodReportDTO>> queueReports = await response.Content.ReadFromJsonAsync<ResponseDTO<System.Collections.Generic.List<QueuePeriodReportDTO>>>();
            return queueReports;
        }

        public async Task<ResponseDTO<System.Collections.Generic.List<QueueUnansweredCallsReportDTO>>> GetQueueUnansweredCallsReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate)
        {
            // UnansweredCalls and UnansweredCallsWithoutFilter send identical queries apart from
            // the segment, so any difference in filtering comes from the service.
            string requestUri = $"{baseUrl}/api/v1/QueueReports/{companyId}/UnansweredCalls?queue={extension}&customServiceLevel={customServiceLevel}&dateFrom={fromDate:yyyy-MM-dd'T00:00:00'}&dateTo={toDate:yyyy-MM-dd'T23:59:59'}";
            HttpResponseMessage response = await client.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                return new ResponseDTO<System.Collections.Generic.List<QueueUnansweredCallsReportDTO>>(new ErrorDTO(0, "Could not load data"));
            }

            ResponseDTO<System.Collections.Generic.List<QueueUnansweredCallsReportDTO>> queueReports = await response.Content.ReadFromJsonAsync<ResponseDTO<System.Collections.Generic.List<QueueUnansweredCallsReportDTO>>>();
            return queueReports;
        }

        public async Task<ResponseDTO<System.Collections.Generic.List<QueueUnansweredCallsWithoutFilterReportDTO>>> GetQueueUnansweredCallsWithoutFilterReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate)
        {
            // The row type here differs from the filtered report's type, so the two results cannot
            // go into one list without conversion.
            string requestUri = $"{baseUrl}/api/v1/QueueReports/{companyId}/UnansweredCallsWithoutFilter?queue={extension}&customServiceLevel={customServiceLevel}&dateFrom={fromDate:yyyy-MM-dd'T00:00:00'}&dateTo={toDate:yyyy-MM-dd'T23:59:59'}";
            HttpResponseMessage response = await client.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                return new ResponseDTO<System.Collections.Generic.List<QueueUnansweredCallsWithoutFilterReportDTO>>(new ErrorDTO(0, "Could not load data"));
            }

            ResponseDTO<System.Collections.Generic.List<QueueUnansweredCallsWithoutFilterReportDTO>> queueReports = await response.Content.ReadFromJsonAsync<ResponseDTO<System.Collections.Generic.List<QueueUnansweredCallsWithoutFilterReportDTO>>>();
            return queueReports;
        }

        public async Task<ResponseDTO<System.Collections.Generic.List<QueueWeekdayReportDTO>>> GetQueueWeekdayReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate)
        {
            // Weekday segment, built the same way as the other dated reports.
            string requestUri = $"{baseUrl}/api/v1/QueueReports/{companyId}/Weekday?queue={extension}&customServiceLevel={customServiceLevel}&dateFrom={fromDate:yyyy-MM-dd'T00:00:00'}&dateTo={toDate:yyyy-MM-dd'T23:59:59'}";
            HttpResponseMessage response = await client.GetAsync(requestUri);
            if (!response.IsSuccessStatusCode)
            {
                // Every method in this class returns this same error on failure, so a caller can
                // check for it the same way across all reports.
                return new ResponseDTO<System.Collections.Generic.List<QueueWeekdayReportDTO>>(new ErrorDTO(0, "Could not load data"));
            }

            ResponseDTO<System.Collections.Generic.List<QueueWeekdayReportDTO>> queueReports = await response.Content.ReadFromJsonAsync<ResponseDTO<System.Collections.Generic.List<QueueWeekdayReportDTO>>>();
            return queueReports;
        }
    }
}
