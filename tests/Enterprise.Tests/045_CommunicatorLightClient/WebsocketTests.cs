/*
 * Drives AsteriskWebsocket and CommunicatorWebSocket against a TestSocketServer over a real
 * loopback connection. Each test connects a client configured with the server's URL and a fixed
 * authentication token, then waits for both the server's accept and the client's connected event.
 * After that it reads the JSON messages the client sends and writes notifications back as text
 * frames. Every wait goes through WithTimeout, so a missing message fails the test after ten
 * seconds.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using AsteriskService.Services.DTO;
using AsteriskService.Services.DTO.Events;
using Communicator.Light.Client.WebSockets;
using Newtonsoft.Json.Linq;
using Xunit;
using static Enterprise.Tests.CommunicatorLightClient.CommunicatorTestSupport;

namespace Enterprise.Tests.CommunicatorLightClient
{
    public class WebsocketTests
    {
        private static async Task<(AsteriskWebsocket Client, Stream Server, string Token)> ConnectAsterisk(TestSocketServer server)
        {
            var client = new AsteriskWebsocket(NoTokens(), Config("AsteriskWebSocketUrl", server.Url), new FixedAuthenticationClient("ws-token"));
            var connected = new TaskCompletionSource<bool>();
            // The handler is attached before Connect so that a fast connection cannot raise the
            // event while no one is listening.
            client.OnConnectedEvent += () => connected.TrySetResult(true);

            client.Connect();

            // The server side is awaited first; it yields the stream and the token taken from the
            // connection query.
            var (socket, token) = await server.Accepted.WithTimeout();
            await connected.Task.WithTimeout();
            return (client, socket, token);
        }

        [Fact]
        public async Task Asterisk_websocket_subscribes_with_the_token_and_delivers_events_to_the_callback()
        {
            using (var server = new TestSocketServer())
            {
                var (client, peer, token) = await ConnectAsterisk(server);
                var received = new TaskCompletionSource<AsteriskEvent>();

                // Only company 7 and the PeerStateEvent type are requested, and the callback
                // completes the task source with the first event delivered.
                client.Subscribe(new[] { 7 }, new[] { typeof(PeerStateEvent) }, e => received.TrySetResult(e));

                Assert.Equal("ws-token", token);
                // The subscription is the first frame the client sends after connecting. It lists
                // the companies and names the event types by their class names.
                var subscribe = JObject.Parse(await TestSocketServer.Receive(peer).WithTimeout());
                Assert.Equal("SubscribeWithCompany", (string)subscribe["Function"]);
                Assert.Equal(new[] { 7 }, subscribe["Parameters"]["Companies"].ToObject<int[]>());
                Assert.Equal(new[] { "PeerStateEvent" }, subscribe["Parameters"]["Events"].ToObject<string[]>());

                // A Notify message carries the event as its Parameters: Type chooses the event
                // class, and State is given by name.
                await TestSocketServer.Send(peer, "{\"Function\":\"Notify\",\"Parameters\":{\"Type\":\"PeerStateEvent\",\"CompanyID\":7,\"Extension\":\"101\",\"State\":\"Registered\"}}");

                var peerState = Assert.IsType<PeerStateEvent>(await received.Task.WithTimeout());
                Assert.Equal((7, "101", PeerState.Registered), (peerState.CompanyID, peerState.Extension, peerState.State));
                client.Dispose();
            }
        }

        [Fact]
        public async Task Unsubscribing_a_company_drops_every_copy_of_it_and_tells_the_server()
        {
            using (var server = new TestSocketServer())
            {
                var (client, peer, _) = await ConnectAsterisk(server);
                // Company 7 is subscribed twice, once alone and once with 8, so the client holds
                // two copies of it.
                client.Subscribe(new[] { 7 }, null, e => { });
                client.Subscribe(new[] { 7, 8 }, null, e => { });
                // Both subscribe messages are read and discarded, so the next frame read is the
                // unsubscribe.
                await TestSocketServer.Receive(peer).WithTimeout();
                await TestSocketServer.Receive(peer).WithTimeout();

                client.Unsubscribe(new[] { 7 });

                // A single Unsubscribe leaves no copy of 7, only 8.
                Assert.Equal(new[] { 8 }, client.SubscribedCompanies);
                var unsubscribe = JObject.Parse(await TestSocketServer.Receive(peer).WithTimeout());
                Assert.Equal("UnSubscribeWithCompany", (string)unsubscribe["Function"]);
                Assert.Equal(new[] { 7 }, unsubscribe["Parameters"]["Companies"].ToObject<int[]>());
                client.Dispose();
            }
        }

        [Fact]
        public async Task Disconnect_closes_the_socket_and_raises_the_disconnected_event()
        {
            using (var server = new TestSocketServer())
            {
                var (client, peer, _) = await ConnectAsterisk(server);
                var disconnected = new TaskCompletionSource<bool>();
                // Here the handler is attached after connecting, because only the disconnect
                // matters in this test.
                client.OnDisconnectedEvent += () => disconnected.TrySetResult(true);

                client.Disconnect();

                Assert.True(await disconnected.Task.WithTimeout());
                Assert.False(client.IsConnected);
            }
        }

        [Fact]
        public async Task Communicator_websocket_raises_the_event_bound_to_a_server_notification()
        {
            using (var server = new TestSocketServer())
            {
                var client = new CommunicatorWebSocket(NoTokens(), Config("CommunicatorWebSocketUrl", server.Url), new FixedAuthenticationClient("ws-token"));
                var connected = new TaskCompletionSource<bool>();
                var deleted = new TaskCompletionSource<int>();
                client.OnConnectedEvent += () => connected.TrySetResult(true);
                // The handler receives the int that the server sends as the whole Parameters value
                // of NotifyContactDeleted.
                client.ContactDeletedEvent += id => deleted.TrySetResult(id);
                client.Connect();
                var (peer, _) = await server.Accepted.WithTimeout();
                await connected.Task.WithTimeout();

                client.SubscribeWithCompany(5, e => { });
                // The subscription is read before the notification is written, so the client has
                // already sent its subscription to company 5 when 42 arrives.
                var subscribe = JObject.Parse(await TestSocketServer.Receive(peer).WithTimeout());
                await TestSocketServer.Send(peer, "{\"Function\":\"NotifyContactDeleted\",\"Parameters\":42}");

                Assert.Equal(("SubscribeWithCompany", 5), ((string)subscribe["Function"], (int)subscribe["Parameters"]["Companies"][0]));
                Assert.Equal(42, await deleted.Task.WithTimeout());
                client.Dispose();
            }
        }
    }
}
