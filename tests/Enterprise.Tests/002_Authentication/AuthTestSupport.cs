/*
 * Helpers shared by the authentication tests: an in-memory configuration holding IdentityURL plus
 * extra keys, unsigned JWTs with a chosen expiry and claims, a credential store that keeps
 * nothing, and two fake HTTP ends. StubHttpHandler sits inside an HttpClient. It answers each
 * request from a function and records the path, the Authorization header and the body.
 * LocalHttpServer listens on a free loopback port for clients that build their own HttpClient, and
 * it records the path and body. Both record a request before its answer is produced, so a test can
 * read Calls once the awaited request returns.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Claims;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Authentication;
using Microsoft.Extensions.Configuration;

namespace Enterprise.Tests.Authentication
{
    internal static class AuthTestSupport
    {
        public static IConfiguration Config(string identityUrl, params (string Key, string Value)[] more)
        {
            // IdentityURL goes in first. A pair in more with the same key overwrites it, because
            // the indexer assigns rather than adds; for duplicate keys within more, the last value
            // wins.
            var values = new Dictionary<string, string> { ["IdentityURL"] = identityUrl };
            foreach (var (key, value) in more)
            {
                values[key] = value;
            }
            return new ConfigurationBuilder().AddInMemoryCollection(values).Build();
        }

        /// <summary>Unsigned JWT; TokenManager only reads it.</summary>
        public static string Jwt(DateTime expires, params (string Type, string Value)[] claims)
        {
            // No signing credentials are given, so the written token has an empty signature part;
            // expires becomes its exp claim.
            var token = new JwtSecurityToken(claims: claims.Select(c => new Claim(c.Type, c.Value)), expires: expires);
            return new JwtSecurityTokenHandler().WriteToken(token);
        }
    }

    /// <summary>Credential store that keeps nothing, so the in-memory token is what counts.</summary>
    internal sealed class PassThroughStore : ICredentialStore
    {
        public void StoreTokens(string accessToken, string refreshToken) { }
        /// <summary>
        /// The caller's defaults come back as the stored pair, so whatever TokenManager passes in
        /// is what it reads back.
        /// </summary>
        public Token GetTokens(string defaultValueAuthToken, string defaultValueRefreshToken)
            => new Token { AccessToken = defaultValueAuthToken, RefreshToken = defaultValueRefreshToken };
        public void Clear() { }
    }

    /// <summary>In-test HTTP endpoint: answers from a function and records what was sent.</summary>
    internal sealed class StubHttpHandler : HttpMessageHandler
    {
        private readonly Func<HttpRequestMessage, HttpResponseMessage> respond;
        public List<(string Path, string Authorization, string Body)> Calls { get; } = new List<(string, string, string)>();

        public StubHttpHandler(Func<HttpRequestMessage, HttpResponseMessage> respond) => this.respond = respond;

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // A GET has no Content, so its body is recorded as null; the Authorization entry below
            // is null when no header was set.
            string body = request.Content == null ? null : await request.Content.ReadAsStringAsync();
            Calls.Add((request.RequestUri.AbsolutePath, request.Headers.Authorization?.ToString(), body));
            return respond(request);
        }

        public static HttpResponseMessage Json(HttpStatusCode status, string json)
            => new HttpResponseMessage(status) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
    }

    /// <summary>Tiny HTTP server on 127.0.0.1 for the clients that build their own HttpClient.</summary>
    internal sealed class LocalHttpServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Func<string, string, (int Status, string Json)> respond;
        public List<(string Path, string Body)> Calls { get; } = new List<(string, string)>();
        public string Url { get; }

        public LocalHttpServer(Func<string, string, (int Status, string Json)> respond)
        {
            this.respond = respond;
            // Binding port 0 lets the operating system pick a free port. The probe is stopped at
            // once so that HttpListener can bind that port number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Url has no trailing slash, so tests compare and append paths such as "/api/Auth/".
            // An HttpListener prefix must end in "/", hence the slash added below.
            Url = $"http://127.0.0.1:{port}";
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            // Serving runs in the background. The listener is already started, so a request sent
            // right after construction waits for GetContextAsync.
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // Once Dispose closes the listener, the pending GetContextAsync throws, and
                // returning here ends the loop.
                try { context = await listener.GetContextAsync(); }
                catch { return; }
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                // The call is recorded before the response is written, so the entry exists by the
                // time the client receives the answer.
                lock (Calls) { Calls.Add((context.Request.Url.AbsolutePath, body)); }
                var (status, json) = respond(context.Request.Url.AbsolutePath, body);
                // A null json gives a zero-length body; tests that answer (401, "") get an empty
                // response with only the status.
                byte[] bytes = Encoding.UTF8.GetBytes(json ?? "");
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// Closing stops listening, so IsListening turns false and Serve returns through the failed
        /// GetContextAsync.
        /// </summary>
        public void Dispose() => listener.Close();
    }
}
