using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using ReleaseNotesWPF.Configurations;
using ReleaseNotesWPF.Interfaces;
using ReleaseNotesWPF.Presentations;
using ReleaseNotesWPF.Repositories;
using ReleaseNotesWPF.Services;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;

namespace Enterprise.Tests.ReleaseNotes
{
    /// <summary>
    /// Stands in for the release gateway: answers "METHOD /path" with the JSON set for it and
    /// keeps the requests it saw.
    /// </summary>
    internal class ReleaseGateway : HttpMessageHandler
    {
        private readonly Dictionary<string, string> replies = new();

        public List<(string Call, string Body)> Requests { get; } = new();

        public ReleaseGateway Reply(string call, string body)
        {
            replies[call] = body;
            return this;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var call = request.Method + " " + request.RequestUri.AbsolutePath;
            var sent = request.Content == null ? null : await request.Content.ReadAsStringAsync();
            Requests.Add((call, sent));
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(replies.TryGetValue(call, out var body) ? body : "", Encoding.UTF8, "application/json")
            };
        }
    }

    /// <summary>
    /// Records the keys or messages each error dialog would show.
    /// </summary>
    internal class ErrorRecorder : IDialogHandler
    {
        public List<List<string>> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            Shown.Add(errors.ConvertAll(x => x.Message));
            return null;
        }

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<WPFDialogs.Presentation.Error>> errors, string title = null)
        {
            Shown.Add(new List<string>(errors.Keys));
            return null;
        }

        public DialogResult<ErrorsResult> ShowErrors(string message, WPFDialogs.Presentation.Error error, string title = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
    }

    /// <summary>
    /// Answers the detail dialogs with a set response, as the user closing them would.
    /// </summary>
    internal class AnsweringDialogs : IReleaseDialogHandler
    {
        public System.Windows.Forms.DialogResult Answer { get; set; } = System.Windows.Forms.DialogResult.OK;

        public DialogResult<Software> ShowSoftwareDetailDialog(Software value, Theme TelerikTheme, string titel) =>
            new DialogResult<Software>(Answer, value);

        public DialogResult<ReleaseWebhook> ShowReleaseWebhookDetailDialog(ReleaseWebhook value, List<Software> softwares, Theme TelerikTheme, string titel) =>
            new DialogResult<ReleaseWebhook>(Answer, value);
    }

    internal class ReleaseSetup
    {
        public const string Softwares = "{\"success\":true,\"data\":[{\"id\":1,\"name\":\"Desk\"},{\"id\":2,\"name\":\"Mobile\"}]}";

        public ReleaseGateway Gateway { get; } = new ReleaseGateway().Reply("GET /releases/v1/Softwares", Softwares);
        public ErrorRecorder Errors { get; } = new ErrorRecorder();
        public IConfiguration Configuration { get; } = new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string> { ["jalvanoGatewayUrl"] = "http://localhost:5000" }).Build();
        public IMapper Mapper { get; } = new MapperConfiguration(c => c.AddProfile<ReleaseNoteMappingConfiguration>()).CreateMapper();
        public IEventAggregator Events { get; } = new EventAggregator();

        private HttpClient Client => new HttpClient(Gateway);

        public ReleaseNoteService ReleaseNoteService => new ReleaseNoteService(new ReleaseNoteRepository(Client, Configuration), Mapper);
        public SoftwareService SoftwareService => new SoftwareService(new SoftwareRepository(Client, Configuration), Mapper);
        public ReleaseWebhookService WebhookService => new ReleaseWebhookService(new ReleaseWebhookRepository(Client, Configuration), Mapper);
    }
}
