using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using IdentityService.DTO;
using IdentityWPF.Configurations;
using IdentityWPF.Presentations;
using IdentityWPF.Services.Interfaces;
using Microsoft.Extensions.Configuration;
using WPFDialogs.DialogResults;

namespace Enterprise.Tests.IdentityWPF
{
    /// <summary>
    /// Stands in for the identity and ERP services: answers "VERB path?query" with its registered
    /// status and body (200 "[]" when none), and keeps every request line with its body.
    /// </summary>
    internal class IdentityGateway : HttpMessageHandler
    {
        private readonly Dictionary<string, (HttpStatusCode Status, string Body)> answers = new();

        public List<string> Requests { get; } = new();
        public List<string> Bodies { get; } = new();

        public IdentityGateway On(string request, string body, HttpStatusCode status = HttpStatusCode.OK)
        {
            answers[request] = (status, body);
            return this;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var line = request.Method.Method + " " + Uri.UnescapeDataString(request.RequestUri.PathAndQuery);
            Requests.Add(line);
            Bodies.Add(request.Content == null ? null : await request.Content.ReadAsStringAsync());
            var (status, body) = answers.TryGetValue(line, out var a) ? a : (HttpStatusCode.OK, "[]");
            return new HttpResponseMessage(status) { ReasonPhrase = status.ToString(), Content = new StringContent(body, Encoding.UTF8, "application/json") };
        }
    }

    /// <summary>Answers the edit dialogs: applies an edit to the shown row, then returns the given response.</summary>
    internal class ScriptedIdentityDialog : IIdentityDialog
    {
        public System.Windows.Forms.DialogResult Response { get; set; } = System.Windows.Forms.DialogResult.OK;
        public Action<object> Edit { get; set; } = _ => { };

        public void ShowScheduleReset() => throw new NotSupportedException();

        public DialogResult ShowEditClientSecret(ClientSecret value, string title)
        {
            Edit(value);
            return new DialogResult(Response);
        }

        public DialogResult ShowEditClientSecretFunction(ClientSecretFunction value, string title, List<Function> functions, List<ClientSecretSimpleDTO> secrets)
        {
            Edit(value);
            return new DialogResult(Response);
        }
    }

    internal static class IdentitySetup
    {
        public static IConfiguration Configuration() =>
            new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["IdentityURL"] = "http://localhost:5000",
                ["ErpURL"] = "http://localhost:5001",
                ["WLoperatorID"] = "5",
            }).Build();

        public static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<IdentityMapperConfiguration>()).CreateMapper();
    }
}
