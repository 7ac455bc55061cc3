using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ApiClients.EmployeeAPI;
using ApiClients.MobileAPI;
using ApiClients.SIPExtensionSystemAPI;
using AutoMapper;
using Caliburn.Micro;
using elbeLix;
using ErpService.Contracts.DTO;
using Microsoft.Extensions.Configuration;
using SIPExtensionSystem.Configurations;
using SIPExtensionSystem.Interfaces.Dialogs;
using SIPExtensionSystem.Presentation;
using SIPExtensionSystem.Services;
using SIPExtensionSystem.ViewModels;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;

namespace Enterprise.Tests.SipExtensions
{
    /// <summary>
    /// Stands in for the gateway: answers each request with the body registered for its method and
    /// path (query left off), and keeps every request it saw.
    /// </summary>
    internal class ExtensionGateway : HttpMessageHandler
    {
        private readonly Dictionary<string, string> bodies = new();

        public List<string> Requests { get; } = new();

        public ExtensionGateway On(string method, string path, string body)
        {
            bodies[method + " " + path] = body;
            return this;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            string sent = request.Content == null ? "" : " " + await request.Content.ReadAsStringAsync();
            lock (Requests)
            {
                Requests.Add(request.Method + " " + Uri.UnescapeDataString(request.RequestUri.PathAndQuery) + sent);
            }
            string body = bodies.TryGetValue(request.Method + " " + request.RequestUri.AbsolutePath, out var b) ? b : "{\"success\":true,\"data\":[]}";
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body, Encoding.UTF8, "application/json") };
        }
    }

    /// <summary>Answers the detail dialog with a script that may edit the row; no window is shown.</summary>
    internal class ScriptedExtensionDialog : ISIPExtensionSystemDialog
    {
        private readonly Func<SIPExtension, System.Windows.Forms.DialogResult> script;

        public ScriptedExtensionDialog(Func<SIPExtension, System.Windows.Forms.DialogResult> script)
        {
            this.script = script;
        }

        public DialogResult<SIPExtension> ShowSIPExtensionDetailDialog(SIPExtension value, List<KeyValuePair<int?, string>> sipExtensionStates, List<Company> companies, List<KeyValuePair<int?, string>> employees, List<KeyValuePair<int?, string>> mobiles, List<KeyValuePair<string, string>> phoneTypes, Theme telerikTheme, string titel)
            => new DialogResult<SIPExtension>(script(value), value);

        public DialogResult<List<SIPExtension>> ShowSIPExtensionGroupUpdateDialog(List<SIPExtension> sipExtensions, List<KeyValuePair<int?, string>> sipExtensionStates, List<Company> companies, int companyId, int wlOperator, Theme telerikTheme) => throw new NotSupportedException();

        public Task<DialogResult> ShowSIPExtensionViewHistoryDialog(SIPExtension sipExtension, Theme telerikTheme) => throw new NotSupportedException();
    }

    /// <summary>The ERP service's legacy history, kept in memory.</summary>
    internal class LegacyHistory : IErpRepository
    {
        public List<DataHistoryDTO> Rows { get; } = new();
        public string AskedFor { get; private set; }

        public Task<List<DataHistoryDTO>> GetDataHistory(string tableName, int tableRowId)
        {
            AskedFor = tableName + "/" + tableRowId;
            return Task.FromResult(Rows.FindAll(x => x.TableName == tableName && x.TableRowId == tableRowId));
        }
    }

    internal static class ExtensionSetup
    {
        public const string Path = "/SIPExtension/v1/SIPExtensions";

        public static IConfiguration Configuration() => new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ipofficeGatewayUrl"] = "http://localhost:5099",
                ["MobileUrl"] = "http://localhost:5099/",
                ["WLoperatorID"] = "3",
            }).Build();

        public static SIPExtensionSystemService Service(ExtensionGateway gateway, IErpRepository legacy = null)
        {
            var http = new HttpClient(gateway);
            var mapper = new MapperConfiguration(c => c.AddProfile<SIPExtensionSystemMappingConfiguration>()).CreateMapper();
            return new SIPExtensionSystemService(new ApiClients.SIPExtensionSystemAPI.SIPExtensionSystemClient(http, Configuration()),
                new SIPExtensionSystem.Clients.SIPExtensionSystemClient(http, Configuration()), legacy ?? new LegacyHistory(), mapper);
        }

        /// <summary>The list screen of company 7 as the host sets it up: companies with the empty entry first.</summary>
        public static SIPExtensionListViewModel Screen(ExtensionGateway gateway, ScriptedExtensionDialog dialog = null)
        {
            var http = new HttpClient(gateway);
            var screen = new SIPExtensionListViewModel(Configuration(), null, new EventAggregator(), Service(gateway),
                new SIPExtensionStateService(new SIPExtensionStateClient(http, Configuration())),
                new SIPExtensionSystem.Services.EmployeeService(new EmployeeClient(http, Configuration())),
                new MobileService(new MobileClient(http, Configuration())),
                null, dialog ?? new ScriptedExtensionDialog(null));
            screen.CompanyId = 7;
            screen.Companies = new List<Company> { new Company(-1, "", true), new Company(42, "Acme") };
            return screen;
        }
    }
}
