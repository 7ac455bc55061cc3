/*
 * Declares thirteen asynchronous queue report queries. Each is scoped by company, an extension
 * string and a customServiceLevel integer, and each returns a ResponseDTO list of its own report
 * DTO. The first three, daily, hourly and agent, take no dates, while the other ten add a fromDate
 * and toDate. Callers choose a report by method rather than by a parameter.
 */
using CommonDTO;
using Statistics.Contracts.DTOs;
using Statistics.Contracts.DTOs.StoredProcedure;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.StatisticsAPI.Interfaces
{
    public interface IQueueReportClient
    {
        /// <summary>
        /// Undated report: no period arguments are sent with this call.
        /// </summary>
        Task<ResponseDTO<List<QueueDailyReportDTO>>> GetDailyQueueReport(int companyID, string extension, int customServiceLevel);
        Task<ResponseDTO<List<QueueHourlyReportDTO>>> GetHourlyQueueReport(int companyID, string extension, int customServiceLevel);
        Task<ResponseDTO<List<QueueAgentReportDTO>>> GetAgentQueueReport(int companyID, string extension, int customServiceLevel);
        /// <summary>
        /// From here on, each report also takes a fromDate and toDate after the service level.
        /// </summary>
        Task<ResponseDTO<List<QueueAgentByDayReportDTO>>> GetQueueAgentByDayReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate);
        Task<ResponseDTO<List<QueueDNDAndPauseReportDTO>>> GetQueueDNDAndPauseReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate);
        Task<ResponseDTO<List<QueueHourBasedPrWeekdayReportDTO>>> GetQueueHourBasedPrWeekdayReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate);
        Task<ResponseDTO<List<QueueIncomingCallsReportDTO>>> GetQueueIncomingCallsReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate);
        Task<ResponseDTO<List<QueueIncomingNumbersReportDTO>>> GetQueueIncomingNumbersReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate);
        /// <summary>
        /// The monthly report still takes explicit dates, unlike the undated daily report.
        /// </summary>
        Task<ResponseDTO<List<QueueMonthlyReportDTO>>> GetQueueMonthlyReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate);        
        Task<ResponseDTO<List<QueuePeriodReportDTO>>> GetQueuePeriodReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate);
        Task<ResponseDTO<List<QueueUnansweredCallsReportDTO>>> GetQueueUnansweredCallsReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate);
        /// <summary>
        /// Companion to the unanswered-calls report, with its own DTO but the same parameters.
        /// </summary>
        Task<ResponseDTO<List<QueueUnansweredCallsWithoutFilterReportDTO>>> GetQueueUnansweredCallsWithoutFilterReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate);
        Task<ResponseDTO<List<QueueWeekdayReportDTO>>> GetQueueWeekdayReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate);
    }
}
