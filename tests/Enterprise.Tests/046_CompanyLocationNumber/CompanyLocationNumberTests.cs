using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ApiClients.CompanyServiceAPI;
using ApiClients.MobileAPI;
using Authentication;
using Caliburn.Micro;
using CompanyLocationNumber.Clients;
using CompanyLocationNumber.Enums;
using CompanyLocationNumber.Services;
using CompanyLocationNumber.ViewModels;
using Microsoft.Extensions.Configuration;
using Xunit;

namespace Enterprise.Tests.CompanyLocationNumbers
{
    public class CompanyLocationNumberTests
    {
        /// <summary>
        /// Stands in for the gateway: answers each request with the body registered for its method and
        /// path (query left off), and keeps every request it saw.
        /// </summary>
        private class Gateway : HttpMessageHandler
        {
            private readonly Dictionary<string, string> bodies = new();

            public List<string> Requests { get; } = new();

            public Gateway On(string method, string path, string body)
            {
                bodies[method + " " + path] = body;
                return this;
            }

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                string sent = request.Content == null ? "" : " " + await request.Content.ReadAsStringAsync();
                lock (Requests) Requests.Add(request.Method + " " + request.RequestUri.PathAndQuery + sent);
                string body = bodies.TryGetValue(request.Method + " " + request.RequestUri.AbsolutePath, out var b) ? b : "{\"success\":true}";
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body, Encoding.UTF8, "application/json") };
            }
        }

        private const string LocationNumbers = "/Companies/v1/LocationNumbers";

        /// <summary>Company 7 has the locations Vest (2) and Nord (1); 4510 is both a direct line and a mobile.</summary>
        private static Gateway CompanySeven() => new Gateway()
            .On("GET", "/Companies/v1/Locations/7", "{\"success\":true,\"data\":[{\"id\":2,\"company\":7,\"location\":\"Vest\"},{\"id\":1,\"company\":7,\"location\":\"Nord\"}]}")
            .On("GET", "/DDI/v1/DDIs/7", "{\"success\":true,\"data\":[{\"id\":5,\"company\":7,\"number\":\"4520\"},{\"id\":6,\"company\":7,\"number\":\"4510\"}]}")
            .On("GET", "/Mobiles/7", "{\"success\":true,\"data\":[{\"id\":8,\"mobileNumber\":\"4530\"},{\"id\":9,\"mobileNumber\":\"4510\"}]}")
            .On("GET", LocationNumbers + "/byCompany/7", "{\"success\":true,\"data\":[{\"companyLocationId\":2,\"phone\":\"4520\"},{\"companyLocationId\":1,\"phone\":\"4510\"}]}");

        private static async Task<CompanyLocationNumberViewModel> LoadedScreen(Gateway gateway, params int[] functions)
        {
            var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["jalvanoGatewayUrl"] = "http://localhost:5099",
                ["MobileUrl"] = "http://localhost:5099/",
            }).Build();
            var http = new HttpClient(gateway);
            var service = new CompanyLocationNumberService(new CompanyClient(http, configuration), new DDIClient(http, configuration),
                new MobileClient(http, configuration), new CompanyLocationNumberClient(http, configuration));
            var tokens = new TokenManager(null, new Token(), null, null, configuration) { AuthTokenFunctions = functions.ToList() };
            var screen = new CompanyLocationNumberViewModel(configuration, new EventAggregator(), tokens, service) { CompanyId = 7 };
            await screen.LoadData();
            return screen;
        }

        private static void Select(CompanyLocationNumberViewModel screen, string location)
        {
            screen.SelectedLocation = screen.Locations.Single(x => x.Location == location);
            screen.UpdateLocationNumbers();
        }

        [Fact]
        public async Task Loading_lists_locations_by_name_and_each_number_once()
        {
            var screen = await LoadedScreen(CompanySeven(), 10032);

            Assert.Equal(new[] { "Nord", "Vest" }, screen.Locations.Select(x => x.Location));
            Assert.Equal(new[] { "4510", "4520", "4530" }, screen.AllNumbers);
            Select(screen, "Vest");
            Assert.Equal("4520", Assert.Single(screen.DisplayLocationNumbers).Phone);
            Assert.False(screen.HasChanges());
        }

        [Fact]
        public async Task Pending_additions_and_removals_show_at_once_and_cancel_each_other()
        {
            var screen = await LoadedScreen(CompanySeven(), 10032);
            Select(screen, "Nord");

            screen.SelectedNumbers = new List<string> { "4530", "4510" };
            screen.Add();
            Assert.Equal(new[] { "4510", "4530" }, screen.DisplayLocationNumbers.Select(x => x.Phone));
            screen.SelectedLocationNumbers = screen.DisplayLocationNumbers.ToList();
            screen.Remove();
            Assert.Empty(screen.DisplayLocationNumbers);
            Assert.Equal(State.Removed, Assert.Single(screen.Changes).Key);

            screen.SelectedNumbers = new List<string> { "4510" };
            screen.Add();
            Assert.Equal("4510", Assert.Single(screen.DisplayLocationNumbers).Phone);
            Assert.False(screen.HasChanges());
        }

        [Fact]
        public async Task Saving_sends_additions_before_removals_and_reloads()
        {
            var gateway = CompanySeven();
            var screen = await LoadedScreen(gateway, 10032);
            Select(screen, "Vest");
            screen.SelectedLocationNumbers = screen.DisplayLocationNumbers.ToList();
            screen.Remove();
            screen.SelectedNumbers = new List<string> { "4530" };
            screen.Add();
            gateway.Requests.Clear();

            Assert.True(await screen.SaveData());

            Assert.Equal("POST " + LocationNumbers + " {\"companyLocationId\":2,\"phone\":\"4530\"}", gateway.Requests[0]);
            Assert.Equal("DELETE " + LocationNumbers + " {\"companyLocationId\":2,\"phone\":\"4520\"}", gateway.Requests[1]);
            Assert.Equal(4, gateway.Requests.Skip(2).Count(x => x.StartsWith("GET ")));
            Assert.False(screen.HasChanges());
        }

        [Fact]
        public async Task A_refused_save_keeps_the_pending_edits()
        {
            var gateway = CompanySeven().On("POST", LocationNumbers, "{\"success\":false,\"errors\":[{\"message\":\"Number taken\"}]}");
            var screen = await LoadedScreen(gateway, 10032);
            Select(screen, "Vest");
            screen.SelectedNumbers = new List<string> { "4530" };
            screen.Add();

            var error = await Assert.ThrowsAsync<Exception>(() => screen.SaveData());

            Assert.Equal("Number taken", error.Message);
            Assert.Equal(State.Added, Assert.Single(screen.Changes).Key);
            Assert.False(screen.ShowBusyIndicator);
        }
    }
}
