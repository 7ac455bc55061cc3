using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using CommonDTO;
using HubSpot.Configurations;
using Microsoft.Extensions.Configuration;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;

namespace Enterprise.Tests.HubSpotTests
{
    /// <summary>
    /// Stands in for the gateway: answers "METHOD /path" with the JSON body set for it and keeps
    /// the requests it saw (method and path, body).
    /// </summary>
    internal class GatewayHandler : HttpMessageHandler
    {
        private readonly Dictionary<string, string> replies = new();

        public List<(string Call, string Body)> Requests { get; } = new();

        public GatewayHandler Reply(string call, string body)
        {
            replies[call] = body;
            return this;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var call = request.Method + " " + request.RequestUri.AbsolutePath;
            var sent = request.Content == null ? null : await request.Content.ReadAsStringAsync();
            lock (Requests)
                Requests.Add((call, sent));
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(replies.TryGetValue(call, out var body) ? body : "", Encoding.UTF8, "application/json")
            };
        }
    }

    /// <summary>
    /// Records the errors each dialog call would show; the history dialogs are not used here.
    /// </summary>
    internal class RecordingDialogHandler : IDialogHandler
    {
        public List<List<string>> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            Shown.Add(errors.ConvertAll(x => x.Message));
            return null;
        }

        public DialogResult<ErrorsResult> ShowErrors(string message, WPFDialogs.Presentation.Error error, string title = null)
        {
            Shown.Add(new List<string> { error.Code });
            return null;
        }

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null)
        {
            Shown.Add(new List<string>(errors.Keys));
            return null;
        }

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
        public static IConfiguration Configuration() =>
            new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ipofficeGatewayUrl"] = "http://localhost:5000",
                ["WLoperatorID"] = "9"
            }).Build();

        public static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<HubSpotMappingConfiguration>()).CreateMapper();

        /// <summary>
        /// The screens' button handlers are async void; this waits until their work shows.
        /// </summary>
        public static async Task Until(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(5))
                await Task.Delay(10);
        }
    }
}
