using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ApiClients.ExtensionStatusServiceAPI;
using ApiClients.SIPExtensionSystemAPI;
using AutoMapper;
using Caliburn.Micro;
using ExtensionStatus.Configurations;
using ExtensionStatus.Services;
using ExtensionStatus.ViewModels;
using Microsoft.Extensions.Configuration;
using Xunit;
using Row = ExtensionStatus.Presentation.ExtensionStatus;

namespace Enterprise.Tests.ExtensionStatusScreen
{
    public class ExtensionStatusListViewModelTests
    {
        /// <summary>Answers each GET with the body registered for its path (query left off).</summary>
        private class Gateway : HttpMessageHandler
        {
            public readonly Dictionary<string, string> Bodies = new Dictionary<string, string>();

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                string body = Bodies.TryGetValue(request.RequestUri.AbsolutePath, out var b) ? b : "{\"success\":true}";
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body, Encoding.UTF8, "application/json") });
            }
        }

        private static ExtensionStatusListViewModel Screen(Gateway gateway)
        {
            IConfiguration configuration = new ConfigurationBuilder()
                .AddInMemoryCollection(new Dictionary<string, string> { ["ipofficeGatewayUrl"] = "http://localhost:5099" }).Build();
            var http = new HttpClient(gateway);
            var mapper = new MapperConfiguration(c => c.AddProfile<ExtensionStatusMappingConfiguration>()).CreateMapper();
            return new ExtensionStatusListViewModel(configuration, new EventAggregator(), null,
                new SIPExtensionSystemService(new SIPExtensionSystemClient(http, configuration), mapper),
                new global::ExtensionStatus.Services.IdentityService(null),
                new ExtensionStatusServiceService(new ExtensionStatusServiceClient(http, configuration)))
            { CompanyId = 7 };
        }

        [Fact]
        public async Task Loading_keeps_the_extensions_that_have_a_peer_status_and_fills_them_in()
        {
            var gateway = new Gateway();
            gateway.Bodies["/SIPExtension/v1/SIPExtensions/7"] = "{\"success\":true,\"data\":[" +
                "{\"id\":11,\"company\":7,\"extension\":201,\"lastContact\":\"2024-03-05T10:00:00Z\"}," +
                "{\"id\":12,\"company\":7,\"extension\":202}]}";
            gateway.Bodies["/ExtensionStatus/v1/PeerStatuses/7"] = "{\"success\":true,\"data\":{\"201\":" +
                "{\"extension\":\"201\",\"callerId\":\"Anna\",\"status\":\"OK\",\"phoneType\":\"T46S\",\"firmware\":\"66.86\",\"ipAddress\":\"127.0.0.1\",\"codec\":\"alaw\"}}}";
            var screen = Screen(gateway);

            // The lists load before the hub connect; with no token manager that connect fails before
            // any socket opens (the hub address is fixed in the view model).
            await Assert.ThrowsAnyAsync<Exception>(() => screen.LoadData());

            Row row = Assert.Single(screen.ExtensionStatuses);
            Assert.Equal(("11", "201", 7), (row.Id, row.Extension, row.Company));
            Assert.Equal(("Anna", "OK", "T46S/66.86", "127.0.0.1", "alaw"), (row.EmployeeName, row.Status, row.UserAgent, row.PublicIP, row.CodecOrder));
            Assert.Equal(new DateTime(2024, 3, 5, 10, 0, 0), row.LastConfig.ToUniversalTime());
            Assert.Equal("1", screen.RowCountText);
            Assert.False(screen.ShowBusyIndicator);
        }

        [Fact]
        public void A_hub_peer_state_event_updates_the_row_of_its_company_only()
        {
            var screen = Screen(new Gateway());
            var own = new Row { Extension = "201", Company = 7, UserAgent = "old" };
            var other = new Row { Extension = "201", Company = 8, UserAgent = "old" };
            screen.ExtensionStatuses.Add(own);
            screen.ExtensionStatuses.Add(other);
            MethodInfo onReceive = typeof(ExtensionStatusListViewModel).GetMethod("OnReceiveEvent", BindingFlags.Instance | BindingFlags.NonPublic);

            onReceive.Invoke(screen, new object[] { "{\"CompanyId\":7,\"Group\":\"PhoneStateEvents\",\"EventType\":\"PeerStateEvent\",\"Data\":" +
                "{\"Extension\":\"201\",\"CallerId\":\"Bo\",\"Status\":\"UNREACHABLE\",\"PhoneType\":\"T54W\",\"Firmware\":\"\",\"IpAddress\":\"127.0.0.1\",\"State\":1,\"Codec\":\"g722\"}}" });
            onReceive.Invoke(screen, new object[] { "{\"CompanyId\":7,\"EventType\":\"DNDOnEvent\",\"Data\":{\"Extension\":\"201\",\"CallerId\":\"X\"}}" });

            Assert.Equal(("Bo", "UNREACHABLE", "T54W", "127.0.0.1", "g722"), (own.EmployeeName, own.Status, own.UserAgent, own.PublicIP, own.CodecOrder));
            Assert.Equal("old", other.UserAgent);
        }

        [Fact]
        public void Row_count_shows_selected_over_total_only_when_more_than_one_row_is_selected()
        {
            var screen = Screen(new Gateway());
            var rows = Enumerable.Range(0, 3).Select(i => new Row { Extension = i.ToString() }).ToList();
            rows.ForEach(screen.ExtensionStatuses.Add);

            screen.SelectedExtensionStatuses = rows.Take(1).ToList();
            Assert.Equal("3", screen.RowCountText);
            screen.SelectedExtensionStatuses = rows.Take(2).ToList();
            Assert.Equal("2/3", screen.RowCountText);
        }
    }
}
