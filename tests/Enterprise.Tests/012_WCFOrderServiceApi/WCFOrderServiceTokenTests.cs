using System;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using WCFOrderServiceApi;
using WebOrderModel;
using Xunit;

namespace Enterprise.Tests.WCFOrderServiceClient
{
    /// <summary>
    /// The two operations this test needs, under the contract name and namespace the client uses.
    /// </summary>
    [ServiceContract(Name = "IWCFOrderService", Namespace = "http://tempuri.org/")]
    public interface ITokenTestService
    {
        [OperationContract]
        byte[] TokenLoginZipped(string token, string language, string wloperatorid, string clientinfo);

        [OperationContract]
        object ExecuteScalar(string sql, object[] parameters);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class TokenTestService : ITokenTestService
    {
        public byte[] TokenLoginZipped(string token, string language, string wloperatorid, string clientinfo)
        {
            var system = new DataTable("System");
            system.Columns.Add("Name", typeof(string));
            system.Rows.Add("Test");
            return new MyLoginResult { Token = "session-for-" + token, System = new MyipnordicSystem { ipnordicSystemData = system } }.Compress();
        }

        /// <summary>Answers with the session token header the call carried.</summary>
        public object ExecuteScalar(string sql, object[] parameters)
        {
            var headers = OperationContext.Current.IncomingMessageHeaders;
            var index = headers.FindHeader("TokenHeader", "TokenNameSpace");
            return index < 0 ? null : headers.GetHeader<string>(index);
        }
    }

    public class WCFOrderServiceTokenTests
    {
        [Fact]
        public void CallsAfterTokenLoginCarryTheSessionTokenFromTheReply()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var address = "http://127.0.0.1:" + port + "/WCFOrderService";

            var host = new ServiceHost(new TokenTestService());
            host.AddServiceEndpoint(typeof(ITokenTestService), new BasicHttpBinding(), address);
            host.Open();
            try
            {
                var client = new WCFOrderService(address);

                var reply = MyLoginResult.Decompress(client.TokenLoginZipped("jwt", "da", "1", "pc|127.0.0.1"));

                Assert.Equal("session-for-jwt", reply.Token);
                Assert.Equal("session-for-jwt", client.ExecuteScalar("SELECT 1"));
            }
            finally
            {
                host.Close();
            }
        }
    }
}
