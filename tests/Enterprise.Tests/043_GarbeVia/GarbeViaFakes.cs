using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using CommonDTO;
using GarbeVia.Interfaces;
using GarbeVia.Models;
using GarbeVia.Presentations;
using Microsoft.Extensions.Configuration;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;

namespace Enterprise.Tests.GarbeVia
{
    /// <summary>
    /// Stands in for the gateway: answers "METHOD path" with its registered ResponseDTO (an empty
    /// success otherwise) and keeps each request as "METHOD path?query" with its body.
    /// </summary>
    internal class CloudFactoryGateway : HttpMessageHandler
    {
        private readonly Dictionary<string, object> answers = new();

        public List<string> Requests { get; } = new();
        public List<string> Bodies { get; } = new();

        public static IConfiguration Settings => new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string>
            {
                ["jalvanoGatewayUrl"] = "http://127.0.0.1:5000",
                ["WLoperatorID"] = "3"
            })
            .Build();

        public CloudFactoryGateway On(string methodAndPath, object response)
        {
            answers[methodAndPath] = response;
            return this;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var key = request.Method.Method + " " + request.RequestUri.AbsolutePath;
            Requests.Add(request.Method.Method + " " + Uri.UnescapeDataString(request.RequestUri.PathAndQuery));
            Bodies.Add(request.Content == null ? null : await request.Content.ReadAsStringAsync());
            var answer = answers.TryGetValue(key, out var a) ? a : new ResponseDTO { Success = true };
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(JsonSerializer.Serialize(answer, answer.GetType()), Encoding.UTF8, "application/json")
            };
        }
    }

    /// <summary>Records the errors the screens show; the other dialogs are not used.</summary>
    internal class ErrorRecorder : IDialogHandler
    {
        public string Message;
        public List<ErrorDTO> Errors;
        public Dictionary<string, List<ErrorDTO>> Grouped;

        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null) { Message = message; Errors = errors; return null; }
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null) { Grouped = errors; return null; }
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<WPFDialogs.Presentation.Error>> errors, string title = null) => null;
        public DialogResult<ErrorsResult> ShowErrors(string message, WPFDialogs.Presentation.Error error, string title = null) => null;
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => null;
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => null;
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => null;
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => null;
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => null;
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => null;
    }

    /// <summary>
    /// Plays the user in the mapping dialog: Edit changes the row in place, then the dialog answers
    /// with Answer.
    /// </summary>
    internal class MappingDialog : IBraraLiaDialog
    {
        public System.Windows.Forms.DialogResult Answer = System.Windows.Forms.DialogResult.OK;
        public Action<ProductCloudFactoryMapping> Edit = _ => { };

        public DialogResult<ProductCloudFactoryMapping> ShowProductCloudFactoryMappingDetail(ProductCloudFactoryMapping value, List<Item> products, List<Item> cfProducts, Theme telerikTheme, string title)
        {
            Edit(value);
            return new DialogResult<ProductCloudFactoryMapping>(Answer, value);
        }

        public DialogResult<CustomerSubscription> ShowCustomerSubscriptionDetail(CustomerSubscription value, Theme telerikTheme, string title) => null;
    }
}
