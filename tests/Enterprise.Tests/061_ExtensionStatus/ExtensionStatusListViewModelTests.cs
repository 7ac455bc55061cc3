/*
 * Tests the extension status screen against a StandIn, with a nested handler that answers the
 * peer-status request itself. Screen wires the real SIP extension and extension-status clients
 * over one HttpClient for company 7, with a null third constructor argument and an IdentityService
 * built on null. The load test checks that the list joins extensions with peer statuses. The other
 * tests add rows directly, then either call the private event handler through reflection or set
 * the selection, and check the row updates and the row-count text.
 */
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
using Enterprise.Tests.ServicesStandIn;
using ExtensionStatus.Configurations;
using ExtensionStatus.Services;
using ExtensionStatus.ViewModels;
using Microsoft.Extensions.Configuration;
using Xunit;
using Row = ExtensionStatus.Presentation.ExtensionStatus;

namespace Enterprise.Tests.ExtensionStatusScreen
{
    public class ExtensionStatusListViewModelTests : IDisposable
    {
        /// <summary>
        /// Compared with AbsolutePath, so it must be exactly the path the status client requests.
        /// </summary>
        private const string PeerStatuses = "/office/ExtensionStatus/v1/PeerStatuses/7";

        /// <summary>
        /// Passes every request on to the stand-in but answers the peer statuses itself: they come as
        /// one object keyed by extension number, a reply the stand-in's item store cannot give.
        /// </summary>
        private class PeerStatusService : DelegatingHandler
        {
            public PeerStatusService() : base(new HttpClientHandler()) { }

            /// <summary>
            /// Raw JSON placed as the data member of the reply; set it before the screen loads. The
            /// default empty object gives no extension a status.
            /// </summary>
            public string Statuses = "{}";

            /// <summary>
            /// Wraps Statuses in a success envelope for the peer-status path only; every other path
            /// goes to the inner handler.
            /// </summary>
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
                request.RequestUri.AbsolutePath == PeerStatuses
                    ? Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("{\"success\":true,\"data\":" + Statuses + "}", Encoding.UTF8, "application/json") })
                    : base.SendAsync(request, cancellationToken);
        }

        private readonly StandIn standIn = new StandIn();

        public void Dispose() => standIn.Dispose();

        private ExtensionStatusListViewModel Screen(HttpMessageHandler handler = null)
        {
            IConfiguration configuration = standIn.Configuration;
            var http = new HttpClient(handler ?? new HttpClientHandler());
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
            // Two extensions are seeded, but only 201 gets a peer status below.
            standIn.Seed("/office/SIPExtension/v1/SIPExtensions/7",
                new { id = 11, company = 7, extension = 201, lastContact = new DateTime(2024, 3, 5, 10, 0, 0, DateTimeKind.Utc) },
                new { id = 12, company = 7, extension = 202 });
            var peers = new PeerStatusService
            {
                Statuses = "{\"201\":{\"extension\":\"201\",\"callerId\":\"Anna\",\"status\":\"OK\",\"phoneType\":\"T46S\",\"firmware\":\"66.86\",\"ipAddress\":\"127.0.0.1\",\"codec\":\"alaw\"}}"
            };
            var screen = Screen(peers);

            // The lists load before the hub connect; with no token manager that connect fails before
            // any socket opens (the hub address is fixed in the view model).
            await Assert.ThrowsAnyAsync<Exception>(() => screen.LoadData());

            // Extension 202 has no peer status, so it is left out of the list.
            Row row = Assert.Single(screen.ExtensionStatuses);
            Assert.Equal(("11", "201", 7), (row.Id, row.Extension, row.Company));
            // UserAgent joins phone type and firmware with a slash.
            Assert.Equal(("Anna", "OK", "T46S/66.86", "127.0.0.1", "alaw"), (row.EmployeeName, row.Status, row.UserAgent, row.PublicIP, row.CodecOrder));
            // LastConfig comes from lastContact; comparing in UTC keeps the test independent of
            // the machine's time zone.
            Assert.Equal(new DateTime(2024, 3, 5, 10, 0, 0), row.LastConfig.ToUniversalTime());
            // A single row gives the count text 1.
            Assert.Equal("1", screen.RowCountText);
            Assert.False(screen.ShowBusyIndicator);
        }

        [Fact]
        public void A_hub_peer_state_event_updates_the_row_of_its_company_only()
        {
            var screen = Screen();
            var own = new Row { Extension = "201", Company = 7, UserAgent = "old" };
            var other = new Row { Extension = "201", Company = 8, UserAgent = "old" };
            screen.ExtensionStatuses.Add(own);
            screen.ExtensionStatuses.Add(other);
            // OnReceiveEvent is private, so the test reaches it by reflection and passes a raw
            // JSON message.
            MethodInfo onReceive = typeof(ExtensionStatusListViewModel).GetMethod("OnReceiveEvent", BindingFlags.Instance | BindingFlags.NonPublic);

            // A PeerStateEvent for company 7 and extension 201. Firmware is empty here, and the
            // expected UserAgent is just T54W.
            onReceive.Invoke(screen, new object[] { "{\"CompanyId\":7,\"Group\":\"PhoneStateEvents\",\"EventType\":\"PeerStateEvent\",\"Data\":" +
                "{\"Extension\":\"201\",\"CallerId\":\"Bo\",\"Status\":\"UNREACHABLE\",\"PhoneType\":\"T54W\",\"Firmware\":\"\",\"IpAddress\":\"127.0.0.1\",\"State\":1,\"Codec\":\"g722\"}}" });
            // A different event type for the same extension; the assertions show it changes none
            // of the checked fields.
            onReceive.Invoke(screen, new object[] { "{\"CompanyId\":7,\"EventType\":\"DNDOnEvent\",\"Data\":{\"Extension\":\"201\",\"CallerId\":\"X\"}}" });

            Assert.Equal(("Bo", "UNREACHABLE", "T54W", "127.0.0.1", "g722"), (own.EmployeeName, own.Status, own.UserAgent, own.PublicIP, own.CodecOrder));
            // The company-8 row with the same extension is left untouched.
            Assert.Equal("old", other.UserAgent);
        }

        [Fact]
        public void Row_count_shows_selected_over_total_only_when_more_than_one_row_is_selected()
        {
            var screen = Screen();
            var rows = Enumerable.Range(0, 3).Select(i => new Row { Extension = i.ToString() }).ToList();
            rows.ForEach(screen.ExtensionStatuses.Add);

            // With one row selected, the text is just the total.
            screen.SelectedExtensionStatuses = rows.Take(1).ToList();
            Assert.Equal("3", screen.RowCountText);
            // Two of three rows selected gives 2/3.
            screen.SelectedExtensionStatuses = rows.Take(2).ToList();
            Assert.Equal("2/3", screen.RowCountText);
        }
    }
}
