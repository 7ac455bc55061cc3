/*
 * Supplies the helpers the employee-state screen tests build on: a message handler that answers
 * chosen paths with 403 and forwards the rest, a dialog handler that only records error lists, and
 * factory methods that wire the real API clients and services to a StandIn's configuration. A test
 * seeds a StandIn (CompanySeven gives the shared employees and states), can make a Refusing and
 * forbid paths on it, then calls StateList or ScheduleList and drives the returned view model.
 * Forbid can be called after the screen is built, because the handler reads its set on every
 * request.
 */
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
using Enterprise.Tests.ServicesStandIn;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;

namespace Enterprise.Tests.EmployeeStates
{
    /// <summary>
    /// Passes every request on to the stand-in, except that it refuses the paths it is told to
    /// with 403, the refusal of rights the stand-in does not give.
    /// </summary>
    internal class Refusing : DelegatingHandler
    {
        /// <summary>
        /// Entries are matched exactly and case-sensitively against the request's AbsolutePath, so
        /// each must be a bare path with no query string; adding the same path twice has no further
        /// effect.
        /// </summary>
        private readonly HashSet<string> forbidden = new();

        /// <summary>
        /// Allowed requests go through a plain HttpClientHandler to whatever address the request
        /// URI holds, which here is the one the configured clients target.
        /// </summary>
        public Refusing() : base(new HttpClientHandler()) { }

        /// <summary>
        /// Returns the same instance, so a refused path can be set up inline, as in new
        /// Refusing().Forbid(path).
        /// </summary>
        public Refusing Forbid(string path)
        {
            forbidden.Add(path);
            return this;
        }

        /// <summary>
        /// A forbidden path gets an empty 403 reply and no request is sent; every other request
        /// goes to the inner handler. The set is read per request, so a path forbidden later
        /// applies from the next call on.
        /// </summary>
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
            forbidden.Contains(request.RequestUri.AbsolutePath)
                ? Task.FromResult(new HttpResponseMessage(HttpStatusCode.Forbidden))
                : base.SendAsync(request, cancellationToken);
    }

    /// <summary>Records the error lists the screens show; the other dialogs are not used.</summary>
    internal class ErrorRecorder : IDialogHandler
    {
        /// <summary>
        /// Each ShowErrors call appends one entry in call order, so tests can check how often
        /// errors were shown and with which message and list.
        /// </summary>
        public List<(string Message, List<ErrorDTO> Errors)> Shown { get; } = new();

        /// <summary>
        /// Stores the message and the list reference as given and returns null rather than a dialog
        /// result.
        /// </summary>
        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            Shown.Add((message, errors));
            return null;
        }

        /// <summary>
        /// Every other dialog throws NotSupportedException, so a test fails at once if a screen
        /// opens one.
        /// </summary>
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

    /// <summary>Builds the screens on the real API clients and services, against the stand-in.</summary>
    internal static class StateSetup
    {
        /// <summary>
        /// Builds a fresh mapper from the employee-state profile on each call, so each service gets
        /// its own instance.
        /// </summary>
        public static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<EmployeeStateMapperConfiguration>()).CreateMapper();

        /// <summary>Company 7 has Anna (1) and the closed Bo (2); the states are Busy (10) and Free (11).</summary>
        public static StandIn CompanySeven()
        {
            var standIn = new StandIn();
            // Seeded under company 7, the same CompanyId both factories set, so the screens'
            // employee lookups find these two.
            standIn.Seed("/office/Employees/v1/Employees/7", new { id = 1, name = "Anna", isClosed = false }, new { id = 2, name = "Bo", isClosed = true });
            standIn.Seed("/office/States/v1/States", new { id = 10, name = "Busy" }, new { id = 11, name = "Free" });
            return standIn;
        }

        /// <summary>
        /// The optional handler is shared by all three clients, so a Refusing passed here can
        /// refuse employee, state or employee-state paths alike; without one a plain
        /// HttpClientHandler is used. CompanyId 7 is set in the initializer, after the constructor
        /// runs.
        /// </summary>
        public static EmployeeStateListViewModel StateList(StandIn standIn, IDialogHandler dialogs, HttpMessageHandler handler = null)
        {
            // One HttpClient serves every client of this screen.
            var http = new HttpClient(handler ?? new HttpClientHandler());
            var configuration = standIn.Configuration;
            return new EmployeeStateListViewModel(configuration, new EventAggregator(),
                new EmployeeStateService(new EmployeeStateClient(http, configuration), Mapper()),
                new EmployeeClient(http, configuration), dialogs, new StateClient(http, configuration)) { CompanyId = 7 };
        }

        /// <summary>
        /// Takes no handler, so schedule screens cannot have paths refused; otherwise wired like
        /// StateList, with the schedule service and client in place of the state ones.
        /// </summary>
        public static EmployeeScheduleListViewModel ScheduleList(StandIn standIn, IDialogHandler dialogs)
        {
            var http = new HttpClient();
            var configuration = standIn.Configuration;
            return new EmployeeScheduleListViewModel(configuration, new EventAggregator(),
                new EmployeeScheduleService(new EmployeeScheduleClient(http, configuration), Mapper()),
                new EmployeeClient(http, configuration), dialogs, new StateClient(http, configuration)) { CompanyId = 7 };
        }
    }
}
