using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ApiClients.MobileAPI;
using ApiClients.MobileScheduleServiceAPI;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using MobileCIDPlanner.Configurations;
using MobileCIDPlanner.Interfaces;
using MobileCIDPlanner.Presentations;
using MobileCIDPlanner.ViewModels;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;

namespace Enterprise.Tests.MobileCID
{
    /// <summary>
    /// Stands in for the gateway: answers "METHOD path" with its registered reply body (an empty
    /// success otherwise) and keeps each request line and body it saw.
    /// </summary>
    internal class CidGateway : HttpMessageHandler
    {
        private readonly Dictionary<string, string> replies = new();

        public List<string> Requests { get; } = new();
        public List<string> Bodies { get; } = new();

        public CidGateway On(string method, string path, string reply)
        {
            replies[method + " " + path] = reply;
            return this;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var key = request.Method.Method + " " + request.RequestUri.AbsolutePath;
            Requests.Add(key);
            Bodies.Add(request.Content == null ? null : await request.Content.ReadAsStringAsync());
            var body = replies.TryGetValue(key, out var b) ? b : "{\"success\":true}";
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body, Encoding.UTF8, "application/json") };
        }
    }

    /// <summary>Records the errors the screen shows; the other dialogs are not used.</summary>
    internal class CidErrors : IDialogHandler
    {
        public List<string> Messages { get; } = new();
        public Dictionary<string, List<ErrorDTO>> Grouped { get; private set; }

        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            Messages.Add(message);
            return null;
        }

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null)
        {
            Grouped = errors;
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

    /// <summary>The user in the edit dialog: edits the schedule it gets and answers as told.</summary>
    internal class CidUser : IMobileCIDDialogHandler
    {
        private readonly Func<MobileSchedule, System.Windows.Forms.DialogResult> answer;

        public CidUser(Func<MobileSchedule, System.Windows.Forms.DialogResult> answer) => this.answer = answer;

        public DialogResult<MobileSchedule> ShowEditMobileSchedule(MobileSchedule mobileSchedule, string title, Theme theme) =>
            new DialogResult<MobileSchedule>(answer(mobileSchedule), mobileSchedule);
    }

    /// <summary>Builds the list screen on the real clients and service, behind a CidGateway.</summary>
    internal static class CidSetup
    {
        public const string Mobiles =
            "{\"success\":true,\"data\":[{\"id\":1,\"mobileNumber\":\"4512345678\"},{\"id\":2,\"mobileNumber\":\"4587654321\",\"closed\":\"2023-01-01T00:00:00\"}]}";

        public const string Schedules =
            "{\"success\":true,\"data\":[" +
            "{\"id\":3,\"mobileId\":1,\"title\":\"Morning\",\"callerId\":\"4570000000\",\"startTime\":\"08:30\",\"startDate\":\"2024-03-01T00:00:00\",\"monday\":true}," +
            "{\"id\":4,\"mobileId\":2,\"title\":\"Night\",\"callerId\":\"4571111111\",\"startTime\":\"late\",\"startDate\":\"2024-03-01T00:00:00\",\"sunday\":true}]}";

        public static IConfiguration Configuration() =>
            new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["jalvanoGatewayUrl"] = "http://localhost:5000",
                ["MobileUrl"] = "http://localhost:5000/"
            }).Build();

        public static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<MobileCIDMapper>()).CreateMapper();

        public static CidGateway Gateway() => new CidGateway()
            .On("GET", "/Mobiles/7", Mobiles)
            .On("GET", "/MobileSchedules/v1/schedules/7", Schedules);

        public static MobileScheduleListViewModel List(CidGateway gateway, IDialogHandler dialogs, IMobileCIDDialogHandler user = null)
        {
            var http = new HttpClient(gateway);
            var configuration = Configuration();
            return new MobileScheduleListViewModel(configuration, new EventAggregator(), dialogs,
                new MobileCIDPlanner.Services.MobileScheduleService(new MobileScheduleClient(http, configuration), Mapper()),
                new MobileClient(http, configuration), user) { CompanyId = 7 };
        }
    }
}
