/*
 * Lets the real RoleApiClient run against an in-memory function list. Client wraps this handler in
 * an HttpClient, so every request the client sends arrives in SendAsync. SendAsync logs the
 * request, may refuse it if it is a post, and then either serialises the list or applies a posted
 * change set to it. FunctionClaims gives the RightsManager a fixed set of accessible function IDs
 * and throws on every other token operation. Functions is shared state: tests seed it, reads
 * return it, and update posts change it in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Authentication;
using IdentityService.DTO;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using RoleSystem;

namespace Enterprise.Tests.Roles
{
    /// <summary>
    /// The identity service's function endpoints in memory: keeps the functions, applies the change
    /// sets posted to it and records every request.
    /// </summary>
    internal sealed class RoleServer : HttpMessageHandler
    {
        /// <summary>
        /// Seeded by tests and returned as-is by the functions read. An UpdateFunctions post edits
        /// this same list, so later reads see the edits.
        /// </summary>
        public readonly List<Function> Functions = new List<Function>();
        /// <summary>
        /// Holds every request in arrival order, including refused and unknown ones. Each entry
        /// keeps only the URI's absolute path (no host or query) and the raw body, which is null
        /// when the request had no content.
        /// </summary>
        public readonly List<(string Path, string Body)> Calls = new List<(string, string)>();
        /// <summary>When set, every post is refused with this status and body.</summary>
        public (HttpStatusCode Status, string Body)? RefusePosts;
        /// <summary>
        /// The next ID to give an inserted function. It starts at 500 and only ever counts up for
        /// the life of this server, across all posts.
        /// </summary>
        private int nextId = 500;

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var path = request.RequestUri.AbsolutePath;
            // The body is read before any routing, so refused posts and unknown paths are logged
            // with their bodies too.
            var body = request.Content == null ? null : await request.Content.ReadAsStringAsync();
            Calls.Add((path, body));

            // Checked after logging and before routing, so a refused post is still recorded but
            // never reaches the change-set code. GET reads are never refused.
            if (request.Method == HttpMethod.Post && RefusePosts.HasValue)
                return new HttpResponseMessage(RefusePosts.Value.Status) { Content = new StringContent(RefusePosts.Value.Body) };

            switch (path)
            {
                case "/api/role/functions":
                    // Serialises the list as it is now, so a read after an update reflects the
                    // change set.
                    return Json(Functions);
                case "/api/role/UpdateFunctions":
                    // Applied in a fixed order: deletes, then updates, then inserts. An update
                    // whose ID is not in the list makes FindIndex return -1, and the indexer then
                    // throws ArgumentOutOfRangeException.
                    var functions = JsonConvert.DeserializeObject<ChangedFunctions>(body);
                    // Matches on ID. Every stored function needs a non-null ID here, because
                    // .Value is taken for each one.
                    Functions.RemoveAll(f => functions.FunctionsToDelete.Contains(f.ID.Value));
                    foreach (var f in functions.FunctionsToUpdate)
                        Functions[Functions.FindIndex(x => x.ID == f.ID)] = f;
                    foreach (var f in functions.FunctionsToInsert)
                    {
                        // Any ID posted for a new function is overwritten. The first insert on a
                        // fresh server becomes 500, the next 501.
                        f.ID = nextId++;
                        Functions.Add(f);
                    }
                    // A change set that parses is always answered with 200 and the JSON string
                    // "ok".
                    return Json("ok");
                default:
                    // Any other path gets 404 with an empty body, not an exception.
                    return new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent("") };
            }
        }

        /// <summary>
        /// Builds a 200 response with a UTF-8 JSON body; both routes answer through this.
        /// </summary>
        private static HttpResponseMessage Json(object value)
        {
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json")
            };
        }

        /// <summary>The real client and rights manager, pointed at this server.</summary>
        public RoleApiClient Client(params int[] accessibleFunctions)
        {
            // The client takes its base address from IdentityURL. That host is never contacted,
            // because the HttpClient sends through this handler.
            var config = new ConfigurationBuilder()
                .AddInMemoryCollection(new Dictionary<string, string> { ["IdentityURL"] = "http://127.0.0.1:5000" })
                .Build();
            // Each call builds a new client over the same handler, so all clients from one server
            // share Functions and Calls.
            return new RoleApiClient(new HttpClient(this), new RightsManager(new FunctionClaims(accessibleFunctions)), config);
        }
    }

    /// <summary>The signed-in employee's function claims; nothing else of the token is used.</summary>
    internal sealed class FunctionClaims : ITokenManager
    {
        /// <summary>
        /// Copies the array into the list that the access check searches.
        /// </summary>
        public FunctionClaims(int[] functions) => AuthTokenFunctions = functions.ToList();

        public List<int> AuthTokenFunctions { get; set; }
        /// <summary>
        /// Returns true exactly for the IDs passed to the constructor.
        /// </summary>
        public bool ValidateEmployeeAccessToFunction(int function) => AuthTokenFunctions.Contains(function);

        /// <summary>
        /// These members throw, so a test fails at once if the code under test reaches for login or
        /// token data.
        /// </summary>
        public void GetStoredToken() => throw new NotSupportedException();
        public void ClearTokens() => throw new NotSupportedException();
        public Task<bool> RefreshLogin(string applicationName = null, string applicationVersion = null) => throw new NotSupportedException();
        public Task<bool> Login(string username, string password) => throw new NotSupportedException();
        public void UpdateTokens(string authToken, string refreshToken) => throw new NotSupportedException();
        public bool IsAuthTokenTokenValid() => throw new NotSupportedException();
        public bool HasIdentityToken() => throw new NotSupportedException();
        public string GetAccessToken() => throw new NotSupportedException();
        public string GetRefreshToken() => throw new NotSupportedException();
        public string GetUsername() => throw new NotSupportedException();
        public int GetEmployeeCompanyId() => throw new NotSupportedException();
        public int GetEmployeeId() => throw new NotSupportedException();
        public int GetEmployeeWLOperatorId() => throw new NotSupportedException();
        public Task UpdateUserClaims(string audience = null) => throw new NotSupportedException();
    }
}
