/*
 * Exercises the WCFOrderService client against an OrderServiceHost started on a free loopback port
 * for each test. The tests cover signing in with an identity token, sharing and closing the
 * session token, and reading back rows saved with SaveTable through a parameterised query. They
 * also cover faulted calls and concurrent calls from several threads. Each test class instance
 * owns its host, started in the constructor and stopped in Dispose, so tests share no sessions or
 * saved tables.
 */
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;
using OrderService;
using WCFOrderServiceApi;
using WebOrderModel;
using WebOrderModel.WCFServiceClasses;
using Xunit;

namespace Enterprise.Tests.WCFOrderServiceClient
{
    /// <summary>WCFOrderService as the program uses it, against the order service stand-in.</summary>
    public sealed class WCFOrderServiceTests : IDisposable
    {
        private readonly OrderServiceHost host = new OrderServiceHost();

        public WCFOrderServiceTests()
        {
            // Binding port 0 lets the OS choose a free port, and stopping the listener before
            // host.Start frees that port for the host to bind.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            host.Start(port);
        }

        public void Dispose() => host.Stop();

        /// <summary>An identity token naming the user, as the identity service hands it over.</summary>
        private static string Jwt(string user)
        {
            // Base64url as JWT uses it: the '=' padding is trimmed, and '+' and '/' become '-' and
            // '_'.
            string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            // Header and payload are joined with dots, followed by an empty signature part; the
            // payload holds only unique_name, which names the user.
            return B64("{\"alg\":\"none\"}") + "." + B64("{\"unique_name\":\"" + user + "\"}") + ".";
        }

        private WCFOrderService SignedIn()
        {
            var client = new WCFOrderService(host.Address);
            // The reply is ignored because only the signed-in client is needed. The login test
            // reads the third argument back as WLOperatorId 7.
            client.TokenLoginZipped(Jwt("anna"), "da", "7", "pc|127.0.0.1");
            return client;
        }

        [Fact]
        public void Token_login_signs_in_the_user_and_the_session_token_carries_later_calls()
        {
            var client = new WCFOrderService(host.Address);

            // TokenLoginZipped returns a compressed reply, which MyLoginResult.Decompress turns
            // back into the login result with the user, system and session token.
            var login = MyLoginResult.Decompress(client.TokenLoginZipped(Jwt("anna"), "da", "7", "pc|127.0.0.1"));

            Assert.Equal("anna", login.UserLogin.Login);
            Assert.Equal(7, login.System.WLOperatorId);
            Assert.True(client.ValidateLoggedUser());

            // The token handed to another client works there until the first client closes the session.
            var other = new WCFOrderService(host.Address);
            // SetToken lets a second client reuse the first client's session. Close on the first
            // client ends that session on the host, so the second check turns false.
            other.SetToken(login.Token);
            Assert.True(other.ValidateLoggedUser());
            client.Close();
            Assert.False(other.ValidateLoggedUser());
        }

        [Fact]
        public void A_refused_sign_in_keeps_the_existing_session()
        {
            var client = SignedIn();

            // The refused call answers null and must not drop the token of the earlier sign-in.
            Assert.Null(client.ValidateUser3("anna", "", "da", "7", "pc"));

            Assert.True(client.ValidateLoggedUser());
        }

        [Fact]
        public void GetDataTable_answers_the_saved_rows_that_match_the_query_parameters()
        {
            var client = SignedIn();
            var departments = new DataTable("Departments");
            departments.Columns.Add("ID", typeof(int));
            departments.Columns.Add("Name", typeof(string));
            departments.Columns.Add("WLOperatorID", typeof(int));
            // ID is left DBNull so the save assigns it; the Sales row is expected to come back
            // with ID 1.
            departments.Rows.Add(DBNull.Value, "Sales", 7);
            departments.Rows.Add(DBNull.Value, "Support", 8);
            client.SaveTable(departments, 0, 1);

            // The name/value pair after EnumSelectDB binds @WLOperatorID to 7. Only the Sales row,
            // of operator 7, matches; the Support row, of operator 8, does not.
            var dt = client.GetDataTable("SELECT Name,ID FROM [Departments] (NOLOCK) WHERE WLOperatorID = @WLOperatorID ORDER BY Name", EnumSelectDB.None, "@WLOperatorID", 7);

            var row = Assert.Single(dt.Rows.Cast<DataRow>());
            Assert.Equal("Sales", row["Name"]);
            Assert.Equal(1, row["ID"]);
        }

        [Fact]
        public void A_faulted_call_reaches_the_caller_and_the_client_stays_usable()
        {
            var client = new WCFOrderService(host.Address);

            // Without a sign-in, the host answers with a fault naming the missing token. ThrowsAny
            // also accepts the typed FaultException<T> subclasses.
            var fault = Assert.ThrowsAny<FaultException>(() => client.GetDataTable("SELECT * FROM Departments", EnumSelectDB.None));
            Assert.Contains("Token was not found", fault.Message);

            // The same client then signs in and queries successfully, so the fault must not leave
            // its channel unusable.
            client.TokenLoginZipped(Jwt("anna"), "da", "7", "pc");
            Assert.NotNull(client.GetDataTable("SELECT * FROM Departments", EnumSelectDB.None));
        }

        /// <summary>The screens query on several threads at once (CompanyDetails, the popup comment): a call that fails meanwhile fails alone.</summary>
        [Fact]
        public void A_failed_call_leaves_the_calls_made_meanwhile_on_other_threads_to_finish()
        {
            var client = SignedIn();

            // The four even tasks query and the four odd ones save an unnamed table, which throws
            // InvalidOperationException. WaitAll rethrows any failed assertion inside an
            // AggregateException, so a failing save that broke a concurrent query fails the test.
            var calls = Enumerable.Range(0, 8).Select(i => Task.Run(() =>
            {
                if (i % 2 == 0) Assert.NotNull(client.GetDataTable("SELECT * FROM Departments", EnumSelectDB.None));
                // A table without a name cannot be written into the message.
                else Assert.Throws<InvalidOperationException>(() => client.SaveTable(new DataTable(), 0, 1));
            })).ToArray();

            Task.WaitAll(calls);
        }
    }
}
