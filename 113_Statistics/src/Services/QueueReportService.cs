/*
 * Relays queue report requests to IQueueReportClient and maps each successful result into a list
 * of presentation models with AutoMapper. There are twelve methods. Three of them (daily, hourly
 * and agent) take only companyId, extension and customServiceLevel. The other nine also take
 * fromDate and toDate. Each method awaits the matching client call. On failure it returns a
 * ResponseDTO that holds only the client's errors; on success it maps Data to the presentation
 * list. The injected client and mapper are only read, so the calls are independent of each other.
 */
using ApiClients.StatisticsAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using Statistics.Interfaces.Services;
using Statistics.Presentations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Statistics.Services
{
    public class QueueReportService : IQueueReportService
    {
        private readonly IQueueReportClient client;
        private readonly IMapper mapper;

        /// <summary>
        /// The dependencies are stored without a null check; a null argument only fails when a
        /// report method is called.
        /// </summary>
        public QueueReportService(IQueueReportClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        /// <summary>
        /// extension and customServiceLevel are not checked here; whatever the caller gives,
        /// including a null or empty extension, goes to the client unchanged.
        /// </summary>
        public async Task<ResponseDTO<List<QueueDailyReport>>> GetDailyQueueReport(int companyId, string extension, int customServiceLevel)
        {
            var response = await client.GetDailyQueueReport(companyId, extension, customServiceLevel);

            // When Success is false, Data is ignored and the errors are wrapped in a new
            // ResponseDTO of the presentation type, because the client's response type differs
            // from the one returned here.
            if (!response.Success)
            {
                return new ResponseDTO<List<QueueDailyReport>>(response.Errors);
            }

            // Requires an AutoMapper mapping from the client's element type to QueueDailyReport; a
            // missing mapping throws here rather than coming back as an error response.
            return new ResponseDTO<List<QueueDailyReport>>(mapper.Map<List<QueueDailyReport>>(response.Data));
        }

        /// <summary>
        /// This has the same shape as the daily report, with no date range; any period the hourly
        /// rows cover is decided by the client.
        /// </summary>
        public async Task<ResponseDTO<List<QueueHourlyReport>>> GetHourlyQueueReport(int companyId, string extension, int customServiceLevel)
        {
            var response = await client.GetHourlyQueueReport(companyId, extension, customServiceLevel);

            if (!response.Success)
            {
                return new ResponseDTO<List<QueueHourlyReport>>(response.Errors);
            }

            return new ResponseDTO<List<QueueHourlyReport>>(mapper.Map<List<QueueHourlyReport>>(response.Data));
        }

        /// <summary>
        /// The agent report takes no dates either, unlike the by-day agent report below.
        /// </summary>
        public async Task<ResponseDTO<List<QueueAgentReport>>> GetAgentQueueReport(int companyId, string extension, int customServiceLevel)
        {
            var response = await client.GetAgentQueueReport(companyId, extension, customServiceLevel);

            if (!response.Success)
            {
                return new ResponseDTO<List<QueueAgentReport>>(response.Errors);
            }

            return new ResponseDTO<List<QueueAgentReport>>(mapper.Map<List<QueueAgentReport>>(response.Data));
        }

        /// <summary>
        /// From here on, every method also forwards fromDate and toDate. Their order and meaning
        /// are left to the client, and an inverted range is not rejected here.
        /// </summary>
        public async Task<ResponseDTO<List<QueueAgentByDayReport>>> GetQueueAgentByDayReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate)
        {
            var response = await client.GetQueueAgentByDayReports(companyId, extension, customServiceLevel, fromDate, toDate);

            if (!response.Success)
            {
                return new ResponseDTO<List<QueueAgentByDayReport>>(response.Errors);
            }

            return new ResponseDTO<List<QueueAgentByDayReport>>(mapper.Map<List<QueueAgentByDayReport>>(response.Data));
        }

        /// <summary>
        /// The result type name abbreviates per as Pr; the client method and the presentation type
        /// use the same spelling, so a rename must change both.
        /// </summary>
        public async Task<ResponseDTO<List<QueueHourBasedPrWeekdayReport>>> GetQueueHourBasedPrWeekdayReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate)
        {
            var response = await client.GetQueueHourBasedPrWeekdayReports(companyId, extension, customServiceLevel, fromDate, toDate);

            if (!response.Success)
            {
                return new ResponseDTO<List<QueueHourBasedPrWeekdayReport>>(response.Errors);
            }

            return new ResponseDTO<List<QueueHourBasedPrWeekdayReport>>(mapper.Map<List<QueueHourBasedPrWeekdayReport>>(response.Data));
        }

        public async Task<ResponseDTO<List<QueueIncomingCallsReport>>> GetQueueIncomingCallsReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate)
        {
            var response = await client.GetQueueIncomingCallsReports(companyId, extension, customServiceLevel, fromDate, toDate);

            if (!response.Success)
            {
                return new ResponseDTO<List<QueueIncomingCallsReport>>(response.Errors);
            }

            return new ResponseDTO<List<QueueIncomingCallsReport>>(mapper.Map<List<QueueIncomingCallsReport>>(response.Data));
        }

        /// <summary>
        /// This differs from the incoming calls report only in the client call and the result type.
        /// </summary>
        public async Task<ResponseDTO<List<QueueIncomingNumbersReport>>> GetQueueIncomingNumbersReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate)
        {
            var response = await client.GetQueueIncomingNumbersReports(companyId, extension, customServiceLevel, fromDate, toDate);

            if (!response.Success)
            {
                return new ResponseDTO<List<QueueIncomingNumbersReport>>(response.Errors);
            }

            return new ResponseDTO<List<QueueIncomingNumbersReport>>(mapper.Map<List<QueueIncomingNumbersReport>>(response.Data));
        }

        public async Task<ResponseDTO<List<QueueMonthlyReport>>> GetQueueMonthlyReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate)
        {
            var response = await client.GetQueueMonthlyReports(companyId, extension, customServiceLevel, fromDate, toDate);

            if (!response.Success)
            {
                return new ResponseDTO<List<QueueMonthlyReport>>(response.Errors);
            }

            return new ResponseDTO<List<QueueMonthlyReport>>(mapper.Map<List<QueueMonthlyReport>>(response.Data));
        }

        public async Task<ResponseDTO<List<QueuePeriodReport>>> GetQueuePeriodReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate)
        {
            var response = await client.GetQueuePeriodReports(companyId, extension, customServiceLevel, fromDate, toDate);

            if (!response.Success)
            {
                return new ResponseDTO<List<QueuePeriodReport>>(response.Errors);
            }

            return new ResponseDTO<List<QueuePeriodReport>>(mapper.Map<List<QueuePeriodReport>>(response.Data));
        }

        /// <summary>
        /// Both unanswered-call methods take the same arguments and differ only in which client
        /// call they make. Which filter the second one leaves out depends on the client.
        /// </summary>
        public async Task<ResponseDTO<List<QueueUnansweredCallsReport>>> GetQueueUnansweredCallsReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate)
        {
            var response = await client.GetQueueUnansweredCallsReports(companyId, extension, customServiceLevel, fromDate, toDate);

            if (!response.Success)
            {
                return new ResponseDTO<List<QueueUnansweredCallsReport>>(response.Errors);
            }

            return new ResponseDTO<List<QueueUnansweredCallsReport>>(mapper.Map<List<QueueUnansweredCallsReport>>(response.Data));
        }

        public async Task<ResponseDTO<List<QueueUnansweredCallsWithoutFilterReport>>> GetQueueUnansweredCallsWithoutFilterReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate)
        {
            var response = await client.GetQueueUnansweredCallsWithoutFilterReports(companyId, extension, customServiceLevel, fromDate, toDate);

            if (!response.Success)
            {
                return new ResponseDTO<List<QueueUnansweredCallsWithoutFilterReport>>(response.Errors);
            }

            return new ResponseDTO<List<QueueUnansweredCallsWithoutFilterReport>>(mapper.Map<List<QueueUnansweredCallsWithoutFilterReport>>(response.Data));
        }

        /// <summary>
        /// As in every method here, the mapped list is a new list built by AutoMapper, not the
        /// client's own list object.
        /// </summary>
        public async Task<ResponseDTO<List<QueueWeekdayReport>>> GetQueueWeekdayReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate)
        {
            var response = await client.GetQueueWeekdayReports(companyId, extension, customServiceLevel, fromDate, toDate);

            if (!response.Success)
            {
                return new ResponseDTO<List<QueueWeekdayReport>>(response.Errors);
            }

            return new ResponseDTO<List<QueueWeekdayReport>>(mapper.Map<List<QueueWeekdayReport>>(response.Data));
        }
    }
}
