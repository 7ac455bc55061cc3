using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using TeamsPresence.Configurations;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;

namespace Enterprise.Tests.Teams
{
    /// <summary>
    /// Stands in for the Teams presence service: answers every request with one JSON body and
    /// keeps the requests it saw (method, address, body).
    /// </summary>
    internal class TeamsServiceHandler : HttpMessageHandler
    {
        private readonly string body;

        public TeamsServiceHandler(string body)
        {
            this.body = body;
        }

        public List<(HttpMethod Method, string Uri, string Body)> Requests { get; } = new();

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var sent = request.Content == null ? null : await request.Content.ReadAsStringAsync();
            Requests.Add((request.Method, Uri.UnescapeDataString(request.RequestUri.ToString()), sent));
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body, Encoding.UTF8, "application/json") };
        }
    }

    /// <summary>
    /// Records the error dialogs a screen asks for; the history dialogs are not used by these screens.
    /// </summary>
    internal class RecordingDialogHandler : IDialogHandler
    {
        public List<Dictionary<string, List<WPFDialogs.Presentation.Error>>> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<WPFDialogs.Presentation.Error>> errors, string title = null)
        {
            Shown.Add(errors);
            return null;
        }

        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, WPFDialogs.Presentation.Error error, string title = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null) => throw new NotSupportedException();
    }

    internal static class TeamsSetup
    {
        public const string Gateway = "http://localhost:5000";

        public static IConfiguration Configuration() =>
            new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string> { ["jalvanoGatewayUrl"] = Gateway }).Build();

        public static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<TeamsMappingConfiguration>()).CreateMapper();
    }
}
