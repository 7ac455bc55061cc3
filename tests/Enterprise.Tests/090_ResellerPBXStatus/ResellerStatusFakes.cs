using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ApiClients.EmployeeAPI;
using ApiClients.ResellerStatusAPI;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using EmployeeService.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using ResellerPBXStatus.Configurations;
using ResellerPBXStatus.Interfaces;
using ResellerPBXStatus.Presentations;
using ResellerPBXStatus.Services;
using ResellerPBXStatus.ViewModels;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;

namespace Enterprise.Tests.ResellerStatus
{
    /// <summary>
    /// Stands in for the gateways: answers "METHOD path" with its registered data wrapped in a
    /// response, or with a failed response where asked, and keeps every request with its body.
    /// </summary>
    internal class ResellerGateway : HttpMessageHandler
    {
        private readonly Dictionary<string, string> bodies = new();

        public List<(string Request, string Body)> Requests { get; } = new();

        public ResellerGateway On(string request, string data)
        {
            bodies[request] = "{\"success\":true,\"data\":" + data + "}";
            return this;
        }

        public ResellerGateway Fail(string request, string message)
        {
            bodies[request] = "{\"success\":false,\"errors\":[{\"errorCode\":1,\"message\":\"" + message + "\"}]}";
            return this;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var body = request.Content == null ? null : await request.Content.ReadAsStringAsync();
            Requests.Add((request.Method + " " + Uri.UnescapeDataString(request.RequestUri.PathAndQuery), body));
            var key = request.Method + " " + request.RequestUri.AbsolutePath;
            var answer = bodies.TryGetValue(key, out var b) ? b : "{\"success\":true,\"data\":[]}";
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(answer, Encoding.UTF8, "application/json") };
        }
    }

    /// <summary>Records the error dialogs the screens show; the history dialogs are not used.</summary>
    internal class ResellerErrors : IDialogHandler
    {
        public List<string> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            errors.ForEach(e => Shown.Add(message + ": " + e.Message));
            return null;
        }

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null)
        {
            foreach (var row in errors)
            {
                row.Value.ForEach(e => Shown.Add(row.Key + ": " + e.Message));
            }
            return null;
        }

        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<WPFDialogs.Presentation.Error>> errors, string title = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, WPFDialogs.Presentation.Error error, string title = null) => throw new NotSupportedException();
    }

    /// <summary>Plays the user in the detail dialog: edits the row it gets, then answers.</summary>
    internal class ScriptedResellerDialog : IResellerDialog
    {
        private readonly Action<ResellerMobile> edit;
        private readonly System.Windows.Forms.DialogResult answer;

        public ScriptedResellerDialog(Action<ResellerMobile> edit, System.Windows.Forms.DialogResult answer)
        {
            this.edit = edit;
            this.answer = answer;
        }

        public DialogResult<ResellerMobile> ShowResellerMobileDetail(ResellerMobile resellerMobile, List<EmployeeSimpleDTO> employees, Theme telerikTheme, string title)
        {
            edit(resellerMobile);
            return new DialogResult<ResellerMobile>(answer, resellerMobile);
        }
    }

    /// <summary>Builds the screens on the real API clients and services, behind a ResellerGateway.</summary>
    internal static class ResellerSetup
    {
        public const string MobilesPath = "/resellers/v1/Mobiles/3/7";
        public const string EmployeesPath = "/Employees/v1/Employees/7";
        public const string Employees = "[{\"id\":1,\"name\":\"Anna\",\"isClosed\":false},{\"id\":2,\"name\":\"Bo\",\"isClosed\":true}]";

        public static string Mobile(int id, int? employeeId, string msisdn) =>
            "{\"id\":" + id + ",\"wlOperatorId\":3,\"companyId\":7,\"resellerType\":1,\"msisdn\":\"" + msisdn + "\",\"employeeId\":" + (employeeId?.ToString() ?? "null") + "}";

        public static IConfiguration Configuration() =>
            new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["jalvanoGatewayUrl"] = "http://localhost:5000",
                ["ipofficeGatewayUrl"] = "http://localhost:5000",
                ["WLoperatorID"] = "3"
            }).Build();

        public static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<ResellerStatusMappingConfiguration>()).CreateMapper();

        public static ResellerMobileListViewModel MobileList(ResellerGateway gateway, IDialogHandler dialogs, IResellerDialog resellerDialog = null)
        {
            var http = new HttpClient(gateway);
            var configuration = Configuration();
            return new ResellerMobileListViewModel(configuration, new EventAggregator(),
                new ResellerMobileService(new ResellerMobileClient(http, configuration), Mapper()),
                dialogs, resellerDialog, new EmployeeClient(http, configuration)) { CompanyId = 7 };
        }

        public static ResellerCallLogListViewModel CallLogList(ResellerGateway gateway, IDialogHandler dialogs)
        {
            var http = new HttpClient(gateway);
            var configuration = Configuration();
            return new ResellerCallLogListViewModel(configuration, new EventAggregator(),
                new CallLogService(new LorvaNoCallLogClient(http, configuration), Mapper()), dialogs) { CompanyId = 7 };
        }
    }
}
