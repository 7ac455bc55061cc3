using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using ApiClients.QueueAPI.Interfaces;
using ApiClients.StatisticsAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using QueueService.Contracts.DTOs;
using Statistics.Configurations;
using Statistics.Contracts.DTOs;
using Statistics.Contracts.DTOs.StoredProcedure;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;
using Error = WPFDialogs.Presentation.Error;
using QueueDTO = QueueService.Contracts.DTOs.QueueDTO;

namespace Enterprise.Tests.Statistics
{
    /// <summary>The statistics service in memory: every call is written to Calls; Failing makes every call answer with an error.</summary>
    internal class StatisticsServer : ICDRClient, IQueueCallbackClient, IQueueReportClient, IQueueClient
    {
        public List<string> Calls { get; } = new();
        public bool Failing { get; set; }
        public bool QueuesFailing { get; set; }
        public List<QueueCallToCustomerDTO> QueueCalls { get; } = new();
        public List<QueueDTO> Queues { get; } = new();
        public List<QueueAgentReportDTO> Agents { get; } = new();

        public static readonly ErrorDTO Refusal = new ErrorDTO { ErrorCode = 5, Message = "No access" };

        private Task<ResponseDTO<List<T>>> Answer<T>(string call, List<T> rows)
        {
            Calls.Add(call);
            return Task.FromResult(Failing ? new ResponseDTO<List<T>>(new List<ErrorDTO> { Refusal }) : new ResponseDTO<List<T>>(rows));
        }

        private static string Range(DateTime from, DateTime to) => $"{from:yyyy-MM-dd}..{to:yyyy-MM-dd}";

        public Task<ResponseDTO<List<CDRCallDurationReportDTO>>> GetCDRCallDurationReports(int companyId, DateTime dateFrom, DateTime dateTo) =>
            Answer($"duration {companyId} {Range(dateFrom, dateTo)}", new List<CDRCallDurationReportDTO> { new() { Number = "4000", Name = "Anna", Calls = 3 } });
        public Task<ResponseDTO<List<CDRConcurrentCallReportDTO>>> GetCDRConcurrentCallReports(int companyId, DateTime dateFrom, DateTime dateTo) =>
            Answer($"concurrent {companyId} {Range(dateFrom, dateTo)}", new List<CDRConcurrentCallReportDTO> { new() { Date = "2024-01-02", Calls = 7 } });
        public Task<ResponseDTO<List<CDRInboundCallReportDTO>>> GetCDRInboundCallReports(int companyId, DateTime dateFrom, DateTime dateTo) => throw new NotSupportedException();
        public Task<ResponseDTO<List<CDRMobileCallReportDTO>>> GetCDRMobileCallReports(int companyId, DateTime dateFrom, DateTime dateTo) => throw new NotSupportedException();
        public Task<ResponseDTO<List<CDRTotalAgentDataReportDTO>>> GetCDRTotalAgentDataReports(int companyId, DateTime dateFrom, DateTime dateTo) => throw new NotSupportedException();
        public Task<ResponseDTO<List<CDRNumberOfCallReportDTO>>> GetCDRNumberOfCallReports(int companyId, DateTime dateFrom, DateTime dateTo) => throw new NotSupportedException();

        public Task<ResponseDTO<List<QueueCallToCustomerDTO>>> GetQueueCalls(int companyId, DateTime fromDate, DateTime toDate) =>
            Answer($"callbacks {companyId}", QueueCalls);

        public Task<ResponseDTO<List<QueueDTO>>> GetQueues(int companyId, bool showHidden)
        {
            Calls.Add($"queues {companyId} {showHidden}");
            return Task.FromResult(QueuesFailing ? new ResponseDTO<List<QueueDTO>>(Refusal) : new ResponseDTO<List<QueueDTO>>(Queues));
        }

        public Task<ResponseDTO<List<QueueAgentReportDTO>>> GetAgentQueueReport(int companyID, string extension, int customServiceLevel) =>
            Answer($"agent {companyID} {extension} {customServiceLevel}", Agents);
        public Task<ResponseDTO<List<QueueIncomingCallsReportDTO>>> GetQueueIncomingCallsReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate) =>
            Answer($"incoming calls {companyId} {extension} {customServiceLevel} {Range(fromDate, toDate)}", new List<QueueIncomingCallsReportDTO> { new() { Number = "555", Answered = 1 } });
        public Task<ResponseDTO<List<QueueDailyReportDTO>>> GetDailyQueueReport(int companyID, string extension, int customServiceLevel) => throw new NotSupportedException();
        public Task<ResponseDTO<List<QueueHourlyReportDTO>>> GetHourlyQueueReport(int companyID, string extension, int customServiceLevel) => throw new NotSupportedException();
        public Task<ResponseDTO<List<QueueAgentByDayReportDTO>>> GetQueueAgentByDayReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate) => throw new NotSupportedException();
        public Task<ResponseDTO<List<QueueDNDAndPauseReportDTO>>> GetQueueDNDAndPauseReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate) => throw new NotSupportedException();
        public Task<ResponseDTO<List<QueueHourBasedPrWeekdayReportDTO>>> GetQueueHourBasedPrWeekdayReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate) => throw new NotSupportedException();
        public Task<ResponseDTO<List<QueueIncomingNumbersReportDTO>>> GetQueueIncomingNumbersReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate) => throw new NotSupportedException();
        public Task<ResponseDTO<List<QueueMonthlyReportDTO>>> GetQueueMonthlyReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate) => throw new NotSupportedException();
        public Task<ResponseDTO<List<QueuePeriodReportDTO>>> GetQueuePeriodReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate) => throw new NotSupportedException();
        public Task<ResponseDTO<List<QueueUnansweredCallsReportDTO>>> GetQueueUnansweredCallsReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate) => throw new NotSupportedException();
        public Task<ResponseDTO<List<QueueUnansweredCallsWithoutFilterReportDTO>>> GetQueueUnansweredCallsWithoutFilterReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate) => throw new NotSupportedException();
        public Task<ResponseDTO<List<QueueWeekdayReportDTO>>> GetQueueWeekdayReports(int companyId, string extension, int customServiceLevel, DateTime fromDate, DateTime toDate) => throw new NotSupportedException();
    }

    /// <summary>The tele statistics web service: records each request URL and answers with Body.</summary>
    internal class TeleStatisticsHandler : HttpMessageHandler
    {
        public List<string> Requests { get; } = new();
        public string Body = "{\"success\":true,\"data\":[{\"category\":1,\"name\":\"Calls\",\"productName\":\"Fixnet\",\"amount\":12.5}]}";

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Requests.Add(request.RequestUri.ToString());
            return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(Body, System.Text.Encoding.UTF8, "application/json") });
        }
    }

    /// <summary>Records the "message + errors" dialogs the screens show; the other dialogs are not used.</summary>
    internal class ShownStatisticErrors : IDialogHandler
    {
        public List<(string Message, List<ErrorDTO> Errors)> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            Shown.Add((message, errors));
            return null;
        }

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<Error>> errors, string title = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, Error error, string title = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
    }

    internal static class StatisticsSetup
    {
        public static IMapper Mapper() => new MapperConfiguration(c => c.AddProfile<StatisticMapping>()).CreateMapper();
    }
}
