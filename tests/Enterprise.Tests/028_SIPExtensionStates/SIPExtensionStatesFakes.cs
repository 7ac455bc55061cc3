using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ApiClients.SIPExtensionSystemAPI;
using AutoMapper;
using Microsoft.Extensions.Configuration;
using SIPExtensionStates.Clients;
using SIPExtensionStates.Configurations;
using SIPExtensionStates.Interfaces.Dialogs;
using SIPExtensionStates.Presentation;
using SIPExtensionStates.Services;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;

namespace Enterprise.Tests.SipStates
{
    /// <summary>
    /// Stands in for the gateway: answers each request with the body registered for its method and
    /// path (query left off), and keeps every request it saw.
    /// </summary>
    internal class GatewayHandler : HttpMessageHandler
    {
        private readonly Dictionary<string, string> bodies = new();

        public List<string> Requests { get; } = new();

        public GatewayHandler On(string method, string path, string body)
        {
            bodies[method + " " + path] = body;
            return this;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            string sent = request.Content == null ? "" : " " + await request.Content.ReadAsStringAsync();
            Requests.Add(request.Method + " " + Uri.UnescapeDataString(request.RequestUri.PathAndQuery) + sent);
            string body = bodies.TryGetValue(request.Method + " " + request.RequestUri.AbsolutePath, out var b) ? b : "{\"success\":true}";
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body, Encoding.UTF8, "application/json") };
        }
    }

    /// <summary>Answers the detail dialog with a script that may edit the row; no window is shown.</summary>
    internal class ScriptedDialog : ISIPExtensionStatesDialog
    {
        private readonly Func<SIPExtensionState, System.Windows.Forms.DialogResult> script;

        public ScriptedDialog(Func<SIPExtensionState, System.Windows.Forms.DialogResult> script)
        {
            this.script = script;
        }

        public DialogResult<SIPExtensionState> ShowSIPExtensionStatesDetailDialog(SIPExtensionState value, int wlOperatorId, Theme telerikTheme, string title)
            => new DialogResult<SIPExtensionState>(script(value), value);

        public Task<DialogResult> ShowSIPExtensionStatesViewHistoryDialog(SIPExtensionState sipExtensionState, Theme telerikTheme) => throw new NotSupportedException();
    }

    internal static class StatesSetup
    {
        public const string Path = "/SIPExtension/v1/SIPExtensionStates";

        public static IConfiguration Configuration() => new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ipofficeGatewayUrl"] = "http://localhost:5099",
                ["WLoperatorID"] = "3",
            }).Build();

        public static SIPExtensionStatesService Service(GatewayHandler gateway)
        {
            var http = new HttpClient(gateway);
            var mapper = new MapperConfiguration(c => c.AddProfile<SIPExtensionStatesMappingConfiguration>()).CreateMapper();
            return new SIPExtensionStatesService(new SIPExtensionStateClient(http, Configuration()),
                new SIPExtensionStatesClient(http, Configuration()), mapper);
        }
    }
}
