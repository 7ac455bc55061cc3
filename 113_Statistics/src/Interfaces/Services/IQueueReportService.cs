/*
 * Declares the queue report queries. Every call is scoped by companyId, an extension and a
 * customServiceLevel, and returns presentation rows wrapped in a ResponseDTO. The daily, hourly
 * and agent reports take no date range; every other report is bounded by fromDate and toDate.
 */
using CommonDTO;
using Statistics.Presentations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Statistics.Interfaces.Services
{
    public interface IQueueReportService
    {
        /// <summary>
        /// These three take no dates, so any period they cover is decided by the implementation,
        /// not the caller.
        /// </summary>
        Task<ResponseDTO<List<QueueDailyReport>>> GetDailyQueueReport(int companyId, string extension, int customServiceLevel);
        Task<ResponseDTO<List<QueueHourlyReport>>> GetHourlyQueueReport(int companyId, string extension, int customServiceLevel);
        Task<ResponseDTO<List<QueueAgentReport>>> GetAgentQueueReport(int companyId, string extension, int customServiceLevel);
        /// <summary>
        /// From here on, each report also receives fromDate and toDate alongside the shared
        /// company, extension and service-level arguments.
        /// </summary>
        Task<ResponseDTO<List<QueueAgentByDayReport>>> GetQueueAgentByDayReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate);
        Task<ResponseDTO<List<QueueHourBasedPrWeekdayReport>>> GetQueueHourBasedPrWeekdayReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate);
        Task<ResponseDTO<List<QueueIncomingCallsReport>>> GetQueueIncomingCallsReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate);
        Task<ResponseDTO<List<QueueIncomingNumbersReport>>> GetQueueIncomingNumbersReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate);
        Task<ResponseDTO<List<QueueMonthlyReport>>> GetQueueMonthlyReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate);
        Task<ResponseDTO<List<QueuePeriodReport>>> GetQueuePeriodReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate);
        /// <summary>
        /// The unanswered-calls report exists in two forms, this one and the one without a filter
        /// below, and both take identical arguments.
        /// </summary>
        Task<ResponseDTO<List<QueueUnansweredCallsReport>>> GetQueueUnansweredCallsReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate);
        Task<ResponseDTO<List<QueueUnansweredCallsWithoutFilterReport>>> GetQueueUnansweredCallsWithoutFilterReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate);
        Task<ResponseDTO<List<QueueWeekdayReport>>> GetQueueWeekdayReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate);
    }
}
