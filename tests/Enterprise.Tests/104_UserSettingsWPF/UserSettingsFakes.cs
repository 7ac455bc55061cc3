using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using UserSettingsWPF.Configurations;
using UserSettingsWPF.Repositories;
using UserSettingsWPF.Services;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;

namespace Enterprise.Tests.UserSettings
{
    /// <summary>
    /// Stands in for the user settings service: answers each request with the body whose route the
    /// address ends with (method + route, e.g. "GET /v1/UserSettings"), and keeps the requests.
    /// </summary>
    internal class UserSettingsServiceHandler : HttpMessageHandler
    {
        private readonly Dictionary<string, string> bodies;

        public UserSettingsServiceHandler(Dictionary<string, string> bodies)
        {
            this.bodies = bodies;
        }

        public List<(HttpMethod Method, string Uri, string Body)> Requests { get; } = new();

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var sent = request.Content == null ? null : await request.Content.ReadAsStringAsync();
            var uri = request.RequestUri.ToString();
            Requests.Add((request.Method, uri, sent));
            var body = bodies.First(x => request.Method.Method + " " + uri == x.Key.Replace(" /", " " + UserSettingsSetup.Gateway + "/UserSettings/")).Value;
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body, Encoding.UTF8, "application/json") };
        }
    }

    /// <summary>Records the error dialogs a screen asks for.</summary>
    internal class RecordingDialogHandler : IDialogHandler
    {
        public List<object> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null)
        {
            Shown.Add(errors);
            return null;
        }

        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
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
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<WPFDialogs.Presentation.Error>> errors, string title = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, WPFDialogs.Presentation.Error error, string title = null) => throw new NotSupportedException();
    }

    internal static class UserSettingsSetup
    {
        public const string Gateway = "http://localhost:5000";

        public static IConfiguration Configuration() =>
            new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string> { ["ipofficeGatewayUrl"] = Gateway }).Build();

        public static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<UserSettingMapping>()).CreateMapper();

        public static SettingKeyService SettingKeys(HttpMessageHandler service) =>
            new SettingKeyService(new SettingKeyRepository(new HttpClient(service), Configuration()), Mapper());

        public static UserSettingGroupService Groups(HttpMessageHandler service) =>
            new UserSettingGroupService(new UserSettingGroupRepository(new HttpClient(service), Configuration()), Mapper());

        public static UserSettingGroupLinkService Links(HttpMessageHandler service) =>
            new UserSettingGroupLinkService(new UserSettingGroupLinkRepository(new HttpClient(service), Configuration()), Mapper());
    }
}
