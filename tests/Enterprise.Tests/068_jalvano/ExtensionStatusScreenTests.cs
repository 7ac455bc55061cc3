using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using Enterprise.Tests.CommunicatorLightClient;
using Enterprise.Tests.JalvoTra;
using jalvoTra;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Telerik.WinControls.UI;
using Xunit;

namespace Enterprise.Tests.Jalvano
{
    /// <summary>
    /// The live status of a company's extensions (frmExtensionStatus), opened as FormLoader opens
    /// the form program: its websocket to the phone service is the one the shell's container
    /// makes, at the address the shell's settings give (here a websocket server of the test's own,
    /// as Mono's HttpListener takes no websockets), its token and the company's SIP extensions
    /// from the REST stand-in.
    /// </summary>
    [Collection("Shell")]
    public class ExtensionStatusScreenTests
    {
        private readonly ShellFixture shell;

        public ExtensionStatusScreenTests(ShellFixture shell) => this.shell = shell;

        /// <summary>A peer state notification as the phone service sends it.</summary>
        private static string PeerState(int company, string extension, string state, string rawStatus, string callerId) =>
            JsonConvert.SerializeObject(new
            {
                Function = "Notify",
                Parameters = new
                {
                    Type = "PeerStateEvent",
                    CompanyID = company,
                    Extension = extension,
                    IpAddress = "10.0.0." + extension.Substring(extension.Length - 1),
                    State = state,
                    Attributes = new { CallerId = callerId, RawStatus = rawStatus, UserAgent = "snom370", ExternalIpAddress = "203.0.113.5", Codec = "alaw,ulaw" },
                },
            });

        /// <summary>
        /// The screen connects with a websocket token of the signed-in user and subscribes to the
        /// company's peer states; the peers of the company's SIP extensions show as rows, with the
        /// last contact of their extension (in local time), a registered but unreachable peer as
        /// UNREACHABLE; another company's peers and an extension the company doesn't have are left
        /// out. Changed to a company that is not active, the screen says so and closes.
        /// </summary>
        [Fact]
        public void The_extension_status_shows_the_companys_peers_with_their_last_contact_and_closes_for_an_inactive_company()
        {
            shell.StandIn.Seed("/communicator/api/Communicator/v1/SipExtensions",
                new { company = 8050, extension = 201, lastContact = "2026-12-01T08:30:00Z" },
                new { company = 8050, extension = 202, lastContact = "2026-12-02T14:05:00Z" },
                new { company = 8051, extension = 203, lastContact = "2026-12-03T10:00:00Z" });
            var configuration = shell.StandIn.Configuration;
            var address = configuration["AsteriskWebSocketUrl"];
            using (var server = new TestSocketServer())
            using (var driver = new ScreenDriver(shell))
            {
                // The program's setting for the phone service's websocket, pointed at the test's server.
                configuration["AsteriskWebSocketUrl"] = server.Url;
                try
                {
                    Helper.company = new elbeLix.Company(8050, "Extension Status Test");
                    var form = InvoiceAndMobileScreenTests.OpenForm(shell, driver, "frmExtensionStatus", 8050);
                    var accepted = server.Accepted;
                    driver.PumpUntil(() => accepted.IsCompleted);
                    var (socket, token) = accepted.Result;
                    Assert.Equal("anna", new JwtSecurityToken(token).Claims.Single(c => c.Type == "EmployeeUserName").Value);

                    // On connecting the screen drops its company's subscription and subscribes again.
                    string Receive()
                    {
                        var message = TestSocketServer.Receive(socket);
                        driver.PumpUntil(() => message.IsCompleted);
                        return message.Result;
                    }
                    Assert.Equal("UnSubscribeWithCompany", (string)JObject.Parse(Receive())["Function"]);
                    var subscribe = JObject.Parse(Receive());
                    Assert.Equal("SubscribeWithCompany", (string)subscribe["Function"]);
                    Assert.Equal(new[] { 8050 }, subscribe["Parameters"]["Companies"].ToObject<int[]>());
                    Assert.Equal(new[] { "PeerStateEvent" }, subscribe["Parameters"]["Events"].ToObject<string[]>());

                    void Send(string text)
                    {
                        var sent = TestSocketServer.Send(socket, text);
                        driver.PumpUntil(() => sent.IsCompleted);
                    }
                    Send(PeerState(8051, "203", "Registered", "Registered", "Other Company"));
                    Send(PeerState(8050, "299", "Registered", "Registered", "Not An Extension"));
                    Send(PeerState(8050, "201", "Registered", "Registered", "Ole Hansen"));
                    Send(PeerState(8050, "202", "Unreachable", "Registered", "Mette Hansen"));

                    var grid = ScreenDriver.Control<RadGridView>(form, "dataGridView1");
                    driver.PumpUntil(() => grid.Rows.Count == 2);
                    object[] Column(string name) => grid.Rows.Select(r => r.Cells[name].Value).ToArray();
                    Assert.Equal(new object[] { 201, 202 }, Column("Extension"));
                    Assert.Equal(new object[] { "Ole Hansen", "Mette Hansen" }, Column("CallerId"));
                    Assert.Equal(new object[] { "OK", "UNREACHABLE" }, Column("Status"));
                    Assert.Equal(new object[] { "10.0.0.1", "10.0.0.2" }, Column("IntIp"));
                    Assert.Equal(new object[]
                    {
                        new DateTime(2026, 12, 1, 8, 30, 0, DateTimeKind.Utc).ToLocalTime().ToString(),
                        new DateTime(2026, 12, 2, 14, 5, 0, DateTimeKind.Utc).ToLocalTime().ToString(),
                    }, Column("LastConfig"));

                    // Another company, not active: the screen refuses it and closes.
                    Helper.company = new elbeLix.Company(8051, "Inactive Company", false);
                    form.OnCompanyChanged();
                    driver.PumpUntil(() => form.IsDisposed);
                    Assert.Equal(new[] { "Company is not active. Please contact system administrator" }, driver.Messages);
                    Assert.Empty(driver.Errors);
                }
                finally
                {
                    configuration["AsteriskWebSocketUrl"] = address;
                    Environment.SetEnvironmentVariable("TZDIR", null); // set by OpenForm; programs started later see the machine's zones
                }
            }
        }
    }
}
