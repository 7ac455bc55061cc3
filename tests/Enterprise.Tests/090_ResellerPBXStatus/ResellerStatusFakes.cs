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
using Enterprise.Tests.ServicesStandIn;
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
    /// Sends every request on to the stand-in, except the paths it is told to refuse: those get
    /// 403, the refusal of rights the stand-in does not give.
    /// </summary>
    internal class ResellerGateway : DelegatingHandler
    {
        /// <summary>
        /// Paths are compared exactly and case-sensitively, since a default HashSet&lt;string&gt;
        /// uses ordinal comparison. Nothing removes a path, so a refusal lasts as long as the
        /// gateway does.
        /// </summary>
        private readonly HashSet<string> forbidden = new();

        /// <summary>
        /// The inner HttpClientHandler does the real sending; a DelegatingHandler without an inner
        /// handler throws when asked to send.
        /// </summary>
        public ResellerGateway() : base(new HttpClientHandler()) { }

        /// <summary>
        /// Returns the same gateway so that several Forbid calls can be chained.
        /// </summary>
        public ResellerGateway Forbid(string path)
        {
            forbidden.Add(path);
            return this;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
            forbidden.Contains(request.RequestUri.AbsolutePath)
                ? Task.FromResult(new HttpResponseMessage(HttpStatusCode.Forbidden))
                : base.SendAsync(request, cancellationToken);
    }

    /// <summary>Records the error dialogs the screens show; the history dialogs are not used.</summary>
    internal class ResellerErrors : IDialogHandler
    {
        /// <summary>
        /// One string per shown error, in the order the screens report them.
        /// </summary>
        public List<string> Shown { get; } = new();

        /// <summary>
        /// Adds "message: error" for each ErrorDTO; an empty list adds nothing. The null result is
        /// not read by anything here.
        /// </summary>
        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            errors.ForEach(e => Shown.Add(message + ": " + e.Message));
            return null;
        }

        /// <summary>
        /// Each dictionary key, such as a row label, prefixes every message listed under it.
        /// Entries are added in the dictionary's enumeration order.
        /// </summary>
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null)
        {
            foreach (var row in errors)
            {
                row.Value.ForEach(e => Shown.Add(row.Key + ": " + e.Message));
            }
            return null;
        }

        /// <summary>
        /// History dialogs and the Presentation.Error overloads throw, so a test fails at once if a
        /// screen reaches them.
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

    /// <summary>Plays the user in the detail dialog: edits the row it gets, then answers.</summary>
    internal class ScriptedResellerDialog : IResellerDialog
    {
        /// <summary>
        /// The edit runs on the very object the screen passes in, so its changes land there before
        /// the answer is returned.
        /// </summary>
        private readonly Action<ResellerMobile> edit;
        private readonly System.Windows.Forms.DialogResult answer;

        public ScriptedResellerDialog(Action<ResellerMobile> edit, System.Windows.Forms.DialogResult answer)
        {
            this.edit = edit;
            this.answer = answer;
        }

        /// <summary>
        /// The employees, theme and title are ignored; only the row and the scripted answer matter.
        /// </summary>
        public DialogResult<ResellerMobile> ShowResellerMobileDetail(ResellerMobile resellerMobile, List<EmployeeSimpleDTO> employees, Theme telerikTheme, string title)
        {
            edit(resellerMobile);
            return new DialogResult<ResellerMobile>(answer, resellerMobile);
        }
    }

    /// <summary>Builds the screens on the real API clients and services, against the stand-in (operator 1).</summary>
    internal static class ResellerSetup
    {
        /// <summary>
        /// Seeds, requests and Forbid must all use these exact paths. The segments 1 and 7 match
        /// the seeded wlOperatorId and companyId and the screens' CompanyId.
        /// </summary>
        public const string MobilesPath = "/office/resellers/v1/Mobiles/1/7";
        public const string CallLogsPath = "/office/resellers/v1/CallLogs/1/7/1";

        /// <summary>Company 7 has Anna (1) and the closed Bo (2).</summary>
        public static StandIn CompanySeven()
        {
            var standIn = new StandIn();
            // Employees are seeded under company 7: Anna (id 1) is open, Bo (id 2) is closed.
            standIn.Seed("/office/Employees/v1/Employees/7", new { id = 1, name = "Anna", isClosed = false }, new { id = 2, name = "Bo", isClosed = true });
            return standIn;
        }

        public static object Mobile(int id, int? employeeId, string msisdn) =>
            new { id, wlOperatorId = 1, companyId = 7, resellerType = 1, msisdn, employeeId };

        /// <summary>
        /// Each call builds a new mapper from the module's single profile.
        /// </summary>
        public static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<ResellerStatusMappingConfiguration>()).CreateMapper();

        /// <summary>
        /// The mobile service and the employee client share one HttpClient. resellerDialog may be
        /// null for tests that never open the detail dialog.
        /// </summary>
        public static ResellerMobileListViewModel MobileList(StandIn standIn, IDialogHandler dialogs, IResellerDialog resellerDialog = null)
        {
            var http = new HttpClient();
            var configuration = standIn.Configuration;
            return new ResellerMobileListViewModel(configuration, new EventAggregator(),
                new ResellerMobileService(new ResellerMobileClient(http, configuration), Mapper()),
                dialogs, resellerDialog, new EmployeeClient(http, configuration)) { CompanyId = 7 };
        }

        public static ResellerCallLogListViewModel CallLogList(StandIn standIn, IDialogHandler dialogs, ResellerGateway gateway = null)
        {
            // Call-log requests always pass through a gateway, a pass-through one if none is
            // given, so a test can Forbid paths on the gateway it passes in.
            var http = new HttpClient(gateway ?? new ResellerGateway());
            var configuration = standIn.Configuration;
            return new ResellerCallLogListViewModel(configuration, new EventAggregator(),
                new CallLogService(new LorvaNoCallLogClient(http, configuration), Mapper()), dialogs) { CompanyId = 7 };
        }
    }
}
