/*
 * Helpers shared by the light-client tests: REST tests put a RecordingHandler under an HttpClient
 * and afterwards compare its recorded calls or parse the canned reply, while websocket tests point
 * a client at a TestSocketServer's Url, await Accepted for the server stream and the query token,
 * then trade text frames through the static Receive and Send. Each configuration comes from Config
 * with only the key a client needs, and WithTimeout bounds every wait. The server must be built
 * before the client connects, because it begins accepting in its constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Authentication;
using Communicator.Light.Client.Interfaces.Clients;
using Microsoft.Extensions.Configuration;

namespace Enterprise.Tests.CommunicatorLightClient
{
    internal static class CommunicatorTestSupport
    {
        /// <summary>
        /// In these tests every HttpClient given this address runs on RecordingHandler, which
        /// answers in process, so nothing needs to listen on this port.
        /// </summary>
        public const string BaseUrl = "http://127.0.0.1:5999";

        /// <summary>
        /// Builds a configuration holding just one key; for example, Config("CommunicatorUrl",
        /// BaseUrl) gives a client only that setting, and every other key is absent.
        /// </summary>
        public static IConfiguration Config(string key, string value)
            => new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string> { [key] = value }).Build();

        /// <summary>The real token manager with no stored tokens: no bearer header is sent.</summary>
        public static ITokenManager NoTokens()
            => new TokenManager(null, new Token(), null, null, new ConfigurationBuilder().Build());

        /// <summary>
        /// Races the task against a ten-second delay. Task.WhenAny yields whichever finishes first;
        /// if that is the delay, a TimeoutException is thrown and the task is left running.
        /// Otherwise the second await returns the result or rethrows the task's own exception, so a
        /// hung test fails after ten seconds instead of stalling the run.
        /// </summary>
        public static async Task<T> WithTimeout<T>(this Task<T> task)
        {
            if (await Task.WhenAny(task, Task.Delay(TimeSpan.FromSeconds(10))) != task)
            {
                throw new TimeoutException();
            }
            return await task;
        }
    }

    /// <summary>In-test HTTP endpoint: records each request and answers with a fixed status and body.</summary>
    internal sealed class RecordingHandler : HttpMessageHandler
    {
        /// <summary>
        /// Every response gets this same status and body, however many requests arrive.
        /// </summary>
        private readonly HttpStatusCode status;
        private readonly string body;

        public RecordingHandler(HttpStatusCode status, string body)
        {
            this.status = status;
            this.body = body;
        }

        /// <summary>
        /// One entry per request, in arrival order: the method name, the path plus query without
        /// scheme or host, and the body text, or null when the request had no content.
        /// </summary>
        public List<(string Method, string PathAndQuery, string Body)> Calls { get; } = new List<(string, string, string)>();

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // The body is read before the response is built, so the recorded text is exactly what
            // the client sent.
            var sent = request.Content == null ? null : await request.Content.ReadAsStringAsync();
            Calls.Add((request.Method.Method, request.RequestUri.PathAndQuery, sent));
            // A fresh response is built for each call and labeled as UTF-8 JSON whatever the body
            // holds, so tests can send HTML or an empty string under a JSON content type.
            return new HttpResponseMessage(status) { Content = new StringContent(body, Encoding.UTF8, "application/json") };
        }
    }

    /// <summary>
    /// Every Authenticate call completes at once with the token given to the constructor; the
    /// websocket tests then expect that token in the connection query.
    /// </summary>
    internal sealed class FixedAuthenticationClient : IAuthenticationClient
    {
        private readonly string token;
        public FixedAuthenticationClient(string token) => this.token = token;
        public Task<string> Authenticate() => Task.FromResult(token);
    }

    /// <summary>
    /// Websocket server on 127.0.0.1 for one connection: HTTP upgrade and text frames (RFC 6455)
    /// written out, since Mono's HttpListener cannot accept websockets.
    /// </summary>
    internal sealed class TestSocketServer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the operating system pick a free loopback port, which is read back after
        /// Start to build Url.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

        public TestSocketServer()
        {
            listener.Start();
            Url = $"ws://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/ws";
            // Accepting starts here, before any client exists, and only one connection is ever
            // taken; Accepted completes once that client's handshake has been answered.
            Accepted = AcceptAsync();
        }

        public string Url { get; }

        /// <summary>The server side of the connection and the token the client sent in the query.</summary>
        public Task<(Stream Socket, string Token)> Accepted { get; }

        private async Task<(Stream, string)> AcceptAsync()
        {
            var tcp = await listener.AcceptTcpClientAsync();
            var stream = tcp.GetStream();

            // The header is read one byte at a time up to the blank line that ends it, so no byte
            // of a later frame is consumed and Receive starts exactly at a frame boundary. A close
            // before that line fails Accepted with an IOException.
            var request = new StringBuilder();
            while (!request.ToString().EndsWith("\r\n\r\n"))
            {
                var b = stream.ReadByte();
                if (b < 0) throw new IOException("closed during handshake");
                request.Append((char)b);
            }

            var lines = request.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // A request line looks like "GET /ws?token=abc HTTP/1.1". Its second field is a
            // relative target, so a host is prefixed to make an absolute Uri whose Query can be
            // parsed. The token is null when the query has no token parameter.
            var target = new Uri("http://127.0.0.1" + lines[0].Split(' ')[1]);
            var token = HttpUtility.ParseQueryString(target.Query)["token"];
            // 18 is the length of "Sec-WebSocket-Key:", so Substring drops the header name and
            // Trim drops the space after it. First throws if the client sent no key.
            var key = lines.First(l => l.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase)).Substring(18).Trim();
            string accept;
            using (var sha1 = SHA1.Create())
            {
                // The accept value is the Base64 SHA-1 hash of the client's key followed by the
                // fixed GUID of the websocket handshake; the client refuses the upgrade if the
                // value does not match.
                accept = Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
            }

            // After this 101 reply both sides exchange websocket frames on the same stream, which
            // is returned together with the token.
            var response = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
            await stream.WriteAsync(response, 0, response.Length);
            return (stream, token);
        }

        /// <summary>Reads the next text message from the client (client frames are masked).</summary>
        public static async Task<string> Receive(Stream socket)
        {
            var message = new MemoryStream();
            while (true)
            {
                // In the first byte, bit 0x80 is FIN and the low four bits are the opcode. In the
                // second byte, bit 0x80 says a mask follows and the low seven bits give the
                // length. For example, 0x81 0x85 is a final, masked text frame of 5 bytes.
                var head = await ReadExactly(socket, 2);
                var fin = (head[0] & 0x80) != 0;
                var opcode = head[0] & 0x0F;
                long length = head[1] & 0x7F;
                // A length of 126 means a 16-bit big-endian length follows, and 127 means a 64-bit
                // one; extension bytes 0x01 0x2C give 300.
                if (length == 126)
                {
                    var ext = await ReadExactly(socket, 2);
                    length = (ext[0] << 8) | ext[1];
                }
                else if (length == 127)
                {
                    var ext = await ReadExactly(socket, 8);
                    length = ext.Aggregate(0L, (acc, x) => (acc << 8) | x);
                }
                // The 4-byte mask follows the length, and payload byte i is XORed with mask[i % 4]
                // to recover the text; unmasked frames are left as read.
                var mask = (head[1] & 0x80) != 0 ? await ReadExactly(socket, 4) : null;
                var payload = await ReadExactly(socket, (int)length);
                for (var i = 0; mask != null && i < payload.Length; i++)
                {
                    payload[i] ^= mask[i % 4];
                }

                // A close frame ends reading with an exception. Ping and pong frames are dropped
                // without a reply, and reading moves on to the next frame.
                if (opcode == 8) throw new IOException("client closed");
                if (opcode == 9 || opcode == 10) continue;

                // Data and continuation payloads are appended, and the text is decoded only when a
                // frame with FIN set arrives, so a fragmented message comes back whole.
                message.Write(payload, 0, payload.Length);
                if (fin) return Encoding.UTF8.GetString(message.ToArray());
            }
        }

        /// <summary>Sends one unmasked text frame.</summary>
        public static async Task Send(Stream socket, string text)
        {
            var payload = Encoding.UTF8.GetBytes(text);
            var frame = new MemoryStream();
            // 0x81 is FIN plus the text opcode. Server frames carry no mask, so the second byte
            // holds only the length.
            frame.WriteByte(0x81);
            if (payload.Length < 126)
            {
                frame.WriteByte((byte)payload.Length);
            }
            else
            {
                // Payloads of 126 bytes or more use the 16-bit extended length, high byte first:
                // 300 bytes become 126, 0x01, 0x2C.
                frame.WriteByte(126);
                frame.WriteByte((byte)(payload.Length >> 8));
                frame.WriteByte((byte)payload.Length);
            }
            frame.Write(payload, 0, payload.Length);
            var bytes = frame.ToArray();
            await socket.WriteAsync(bytes, 0, bytes.Length);
        }

        private static async Task<byte[]> ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            // ReadAsync may return fewer bytes than asked, so reads repeat until count bytes have
            // arrived. A read of zero means the peer closed and raises an IOException.
            for (var read = 0; read < count;)
            {
                var n = await stream.ReadAsync(buffer, read, count - read);
                if (n == 0) throw new IOException("connection closed");
                read += n;
            }
            return buffer;
        }

        /// <summary>
        /// Only the listener is stopped here; the accepted stream is not closed by this call.
        /// </summary>
        public void Dispose() => listener.Stop();
    }
}
