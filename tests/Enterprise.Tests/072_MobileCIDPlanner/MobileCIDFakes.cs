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
using Enterprise.Tests.ServicesStandIn;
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
    /// Sends every request on to the stand-in, except the calls told to fail: those get the
    /// service's refusal (a failed ResponseDTO), which the stand-in does not give for them.
    /// </summary>
    internal class CidGateway : DelegatingHandler
    {
        /// <summary>
        /// Keys are the method and absolute path joined by a space, such as "GET
        /// /office/MobileSchedules/v1/schedules/7", and values are complete JSON bodies. Refusing
        /// the same pair twice keeps the later body.
        /// </summary>
        private readonly Dictionary<string, string> refusals = new();

        public CidGateway() : base(new HttpClientHandler()) { }

        /// <summary>
        /// The errors argument must already be JSON array text, because it is spliced into the body
        /// unescaped. The method returns this so refusals can be chained.
        /// </summary>
        public CidGateway Refuse(string method, string path, string errors)
        {
            refusals[method + " " + path] = "{\"success\":false,\"errors\":" + errors + "}";
            return this;
        }

        /// <summary>
        /// Lookup uses only AbsolutePath, so a query string does not change the match. A refused
        /// call gets HTTP 200 with success false rather than an error status, so the client has to
        /// read the body to see the failure.
        /// </summary>
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
            refusals.TryGetValue(request.Method.Method + " " + request.RequestUri.AbsolutePath, out var body)
                ? Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body, Encoding.UTF8, "application/json") })
                : base.SendAsync(request, cancellationToken);
    }

    /// <summary>Records the errors the screen shows; the other dialogs are not used.</summary>
    internal class CidErrors : IDialogHandler
    {
        /// <summary>
        /// Holds the message argument of every ShowErrors(string, List&lt;ErrorDTO&gt;) call, in
        /// call order.
        /// </summary>
        public List<string> Messages { get; } = new();
        /// <summary>
        /// Holds only the dictionary from the latest grouped ShowErrors call, and stays null until
        /// one is made.
        /// </summary>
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

        /// <summary>
        /// The history and Presentation.Error overloads throw, so a test fails at once if the
        /// screen reaches a dialog these tests do not expect.
        /// </summary>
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
        /// <summary>
        /// The function receives the same schedule the screen passes in, so any edit it makes lands
        /// on the screen's object.
        /// </summary>
        private readonly Func<MobileSchedule, System.Windows.Forms.DialogResult> answer;

        public CidUser(Func<MobileSchedule, System.Windows.Forms.DialogResult> answer) => this.answer = answer;

        /// <summary>
        /// The dialog result wraps the function's answer together with that same, possibly edited,
        /// instance.
        /// </summary>
        public DialogResult<MobileSchedule> ShowEditMobileSchedule(MobileSchedule mobileSchedule, string title, Theme theme) =>
            new DialogResult<MobileSchedule>(answer(mobileSchedule), mobileSchedule);
    }

    /// <summary>Builds the list screen on the real clients and service, against the stand-in.</summary>
    internal static class CidSetup
    {
        /// <summary>
        /// Base path of the schedule service; seeds and refusals append "/7" for company 7.
        /// </summary>
        public const string Schedules = "/office/MobileSchedules/v1/schedules";

        /// <summary>Company 7 has mobile 1 and the closed mobile 2, with a schedule on each.</summary>
        public static StandIn CompanySeven()
        {
            var standIn = new StandIn();
            // Mobile 2 carries a closed date, which the tests rely on to check that closed mobiles
            // are not offered for new schedules.
            standIn.Seed("/mobiles/api/Mobiles/7", new { id = 1, mobileNumber = "4512345678" }, new { id = 2, mobileNumber = "4587654321", closed = "2023-01-01T00:00:00" });
            // Schedule 4's start time "late" does not parse as a time; the load test uses it to
            // show unparsable text is kept as is.
            standIn.Seed(Schedules + "/7",
                new { id = 3, mobileId = 1, title = "Morning", callerId = "4570000000", startTime = "08:30", startDate = "2024-03-01T00:00:00", monday = true },
                new { id = 4, mobileId = 2, title = "Night", callerId = "4571111111", startTime = "late", startDate = "2024-03-01T00:00:00", sunday = true });
            return standIn;
        }

        public static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<MobileCIDMapper>()).CreateMapper();

        public static MobileScheduleListViewModel List(StandIn standIn, IDialogHandler dialogs, IMobileCIDDialogHandler user = null, CidGateway gateway = null)
        {
            // Both clients share this HttpClient, so a refusal applies to schedule and mobile
            // calls alike. Without a gateway, an empty CidGateway passes every request through.
            var http = new HttpClient(gateway ?? new CidGateway());
            var configuration = standIn.Configuration;
            // CompanyId 7 matches the paths CompanySeven seeds.
            return new MobileScheduleListViewModel(configuration, new EventAggregator(), dialogs,
                new MobileCIDPlanner.Services.MobileScheduleService(new MobileScheduleClient(http, configuration), Mapper()),
                new MobileClient(http, configuration), user) { CompanyId = 7 };
        }
    }
}
