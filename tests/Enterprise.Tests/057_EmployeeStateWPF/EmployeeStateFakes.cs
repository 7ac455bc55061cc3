using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ApiClients.EmployeeAPI;
using ApiClients.EmployeeStateAPI;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using EmployeeStateWPF.Configurations;
using EmployeeStateWPF.Services;
using EmployeeStateWPF.ViewModels;
using Microsoft.Extensions.Configuration;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;

namespace Enterprise.Tests.EmployeeStates
{
    /// <summary>
    /// Stands in for the gateway: answers each path (query left off) with its registered body, or
    /// 403 where asked, and keeps every path and query it saw.
    /// </summary>
    internal class StateGateway : HttpMessageHandler
    {
        private readonly Dictionary<string, string> bodies = new();
        private readonly HashSet<string> forbidden = new();

        public List<string> Requests { get; } = new();

        public StateGateway On(string path, string data)
        {
            bodies[path] = "{\"success\":true,\"data\":" + data + "}";
            return this;
        }

        public StateGateway Forbid(string path)
        {
            forbidden.Add(path);
            return this;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Requests.Add(Uri.UnescapeDataString(request.RequestUri.PathAndQuery));
            var path = request.RequestUri.AbsolutePath;
            if (forbidden.Contains(path))
            {
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.Forbidden));
            }
            var body = bodies.TryGetValue(path, out var b) ? b : "{\"success\":true,\"data\":[]}";
            return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body, Encoding.UTF8, "application/json") });
        }
    }

    /// <summary>Records the error lists the screens show; the other dialogs are not used.</summary>
    internal class ErrorRecorder : IDialogHandler
    {
        public List<(string Message, List<ErrorDTO> Errors)> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            Shown.Add((message, errors));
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
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null) => throw new NotSupportedException();
    }

    /// <summary>Builds the screens on the real API clients and services, behind a StateGateway.</summary>
    internal static class StateSetup
    {
        public static IConfiguration Configuration() =>
            new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string> { ["ipofficeGatewayUrl"] = "http://localhost:5000" }).Build();

        public static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<EmployeeStateMapperConfiguration>()).CreateMapper();

        public static EmployeeStateListViewModel StateList(StateGateway gateway, IDialogHandler dialogs)
        {
            var http = new HttpClient(gateway);
            var configuration = Configuration();
            return new EmployeeStateListViewModel(configuration, new EventAggregator(),
                new EmployeeStateService(new EmployeeStateClient(http, configuration), Mapper()),
                new EmployeeClient(http, configuration), dialogs, new StateClient(http, configuration)) { CompanyId = 7 };
        }

        public static EmployeeScheduleListViewModel ScheduleList(StateGateway gateway, IDialogHandler dialogs)
        {
            var http = new HttpClient(gateway);
            var configuration = Configuration();
            return new EmployeeScheduleListViewModel(configuration, new EventAggregator(),
                new EmployeeScheduleService(new EmployeeScheduleClient(http, configuration), Mapper()),
                new EmployeeClient(http, configuration), dialogs, new StateClient(http, configuration)) { CompanyId = 7 };
        }

        public const string Employees = "[{\"id\":1,\"name\":\"Anna\",\"isClosed\":false},{\"id\":2,\"name\":\"Bo\",\"isClosed\":true}]";
        public const string States = "[{\"id\":10,\"name\":\"Busy\"},{\"id\":11,\"name\":\"Free\"}]";
    }
}
