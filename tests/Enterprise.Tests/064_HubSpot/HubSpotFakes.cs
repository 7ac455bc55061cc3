/*
 * Test doubles shared by the HubSpot screen tests. ServiceShim sits in each HttpClient's handler
 * chain and logs every call. It replies itself to calls registered with Answer and forwards the
 * rest to a real HTTP handler. For GET paths registered with One, it reshapes the forwarded list
 * reply into a single-item reply. RecordingDialogHandler collects what the screens would show as
 * errors, and HubSpotSetup supplies the AutoMapper profile and a polling wait for work started by
 * async void handlers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using AutoMapper;
using CommonDTO;
using HubSpot.Configurations;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;

namespace Enterprise.Tests.HubSpotTests
{
    /// <summary>
    /// Sends every request on to the stand-in, except where the service answers in a way its item
    /// store cannot: an action's own reply ("POST /path" set with Answer), and the one item a GET
    /// by a non-id key returns (paths set with One: the stand-in lists it, this hands on the item).
    /// </summary>
    internal class ServiceShim : DelegatingHandler
    {
        /// <summary>
        /// Keyed by "METHOD /path" exactly as SendAsync builds it; registering the same call twice
        /// keeps the later body.
        /// </summary>
        private readonly Dictionary<string, string> answers = new();
        /// <summary>
        /// Holds path prefixes, not whole paths: "/office/HubSpot/v1/Apps/" matches
        /// "/office/HubSpot/v1/Apps/1" but not the bare list path.
        /// </summary>
        private readonly List<string> single = new();

        /// <summary>
        /// The inner HttpClientHandler turns every unanswered call into a real HTTP request to the
        /// request's URI.
        /// </summary>
        public ServiceShim() : base(new HttpClientHandler()) { }

        /// <summary>
        /// Tests read this to prove that a call was, or was not, made.
        /// </summary>
        public List<string> Requests { get; } = new();

        public ServiceShim Answer(string call, string body)
        {
            answers[call] = body;
            return this;
        }

        public ServiceShim One(string path)
        {
            single.Add(path);
            return this;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var call = request.Method + " " + request.RequestUri.AbsolutePath;
            // Locked because several screen calls can be in flight at once, and List<T> does not
            // support concurrent writers.
            lock (Requests)
                Requests.Add(call);
            if (answers.TryGetValue(call, out var body))
                return Json(body);
            var response = await base.SendAsync(request, cancellationToken);
            // Only GETs under a One prefix are reshaped; every other response passes through
            // untouched.
            if (request.Method != HttpMethod.Get || !single.Exists(x => request.RequestUri.AbsolutePath.StartsWith(x)))
                return response;
            // listed is null when data is missing or is not an array.
            var listed = JsonNode.Parse(await response.Content.ReadAsStringAsync())["data"] as JsonArray;
            // An empty or missing list becomes success false with no errors. Otherwise the first
            // listed item alone becomes data, so data [{id:3}] turns into data {id:3}.
            return Json(listed == null || listed.Count == 0
                ? "{\"success\":false,\"errors\":[]}"
                : "{\"success\":true,\"data\":" + listed[0].ToJsonString() + "}");
        }

        /// <summary>
        /// Always status 200, so success or failure is carried only in the body.
        /// </summary>
        private static HttpResponseMessage Json(string body) =>
            new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body, Encoding.UTF8, "application/json") };
    }

    /// <summary>
    /// Records the errors each dialog call would show; the history dialogs are not used here.
    /// </summary>
    internal class RecordingDialogHandler : IDialogHandler
    {
        /// <summary>
        /// Holds one inner list per dialog call, so Shown.Single() asserts that exactly one dialog
        /// was shown.
        /// </summary>
        public List<List<string>> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            // Records the error messages in their given order.
            Shown.Add(errors.ConvertAll(x => x.Message));
            return null;
        }

        public DialogResult<ErrorsResult> ShowErrors(string message, WPFDialogs.Presentation.Error error, string title = null)
        {
            // Records only the error's Code.
            Shown.Add(new List<string> { error.Code });
            return null;
        }

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null)
        {
            // Records the dictionary keys, the names the errors were grouped under, such as
            // Install_URL in the app address tests.
            Shown.Add(new List<string>(errors.Keys));
            return null;
        }

        /// <summary>
        /// Throwing makes any unexpected dialog call fail the test at once.
        /// </summary>
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<WPFDialogs.Presentation.Error>> errors, string title = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
    }

    internal static class HubSpotSetup
    {
        /// <summary>
        /// Builds a fresh configuration from HubSpotMappingConfiguration on every call.
        /// </summary>
        public static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<HubSpotMappingConfiguration>()).CreateMapper();

        /// <summary>
        /// The screens' button handlers are async void; this waits until their work shows.
        /// </summary>
        public static async Task Until(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            // Polls every 10 ms and gives up after 5 s without throwing, so a timeout shows up as
            // the caller's next assertion failing.
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(5))
                await Task.Delay(10);
        }
    }
}
