/*
 * Tests sign-in through TokenManager and LoginClient against a LocalHttpServer, because
 * LoginClient builds its own HttpClient from configuration. Manager points IdentityURL at the
 * server and adds WLoperatorID 5 and Application TRACK, which the first test expects in the posted
 * JSON. The tests cover an accepted sign-in, a 401 refusal and a failed answer that allows legacy
 * fallback.
 */
using System;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;
using Authentication;
using Authentication.ClaimClient;
using System.Net.Http;
using Xunit;

namespace Enterprise.Tests.Authentication
{
    public class LoginTests
    {
        /// <summary>
        /// The EmployeeID claim is the string "42"; GetEmployeeId is expected to give back the
        /// number 42.
        /// </summary>
        private static readonly string Issued = AuthTestSupport.Jwt(DateTime.UtcNow.AddHours(1), ("EmployeeUserName", "anna"), ("EmployeeID", "42"));

        private static TokenManager Manager(LocalHttpServer server, out LoginClient loginClient)
        {
            var config = AuthTestSupport.Config(server.Url, ("WLoperatorID", "5"), ("Application", "TRACK"));
            loginClient = new LoginClient(config);
            return new TokenManager(loginClient, new Token(), new PassThroughStore(), new UserClaimClient(new HttpClient(), config), config);
        }

        [Fact]
        public async Task SignInPostsCredentialsAndHoldsTheReturnedTokens()
        {
            // "/api/Auth/" gets the sign-in answer, and every other path gets a claims list
            // granting function 12.
            using var server = new LocalHttpServer((path, body) => path == "/api/Auth/"
                ? (200, $"{{\"success\":true,\"token\":\"{Issued}\",\"refreshToken\":\"r1\"}}")
                : (200, "[{\"type\":\"RF\",\"value\":\"12\"}]"));
            var manager = Manager(server, out _);

            Assert.True(await manager.Login("anna", "pw"));

            var sent = JsonDocument.Parse(server.Calls[0].Body).RootElement;
            Assert.Equal("/api/Auth/", server.Calls[0].Path);
            Assert.Equal(new[] { "anna", "pw", "TRACK" }, new[] { sent.GetProperty("Username").GetString(), sent.GetProperty("Password").GetString(), sent.GetProperty("Application").GetString() });
            // WLoperatorID is the configuration string "5", but the request carries it as a JSON
            // number.
            Assert.Equal(5, sent.GetProperty("WlOperatorId").GetInt32());
            Assert.Equal(Issued, manager.GetAccessToken());
            Assert.Equal(42, manager.GetEmployeeId());
            Assert.True(manager.ValidateEmployeeAccessToFunction(12));
        }

        [Fact]
        public async Task RefusedSignInReturnsStatusAndNoResult()
        {
            // Every path answers 401 with an empty body.
            using var server = new LocalHttpServer((path, body) => (401, ""));
            var manager = Manager(server, out var loginClient);

            // LoginClient is called directly so the refused status can be seen with a null Result.
            var result = await loginClient.SignInUser("anna", "wrong");

            Assert.Equal(HttpStatusCode.Unauthorized, result.StatusCode);
            Assert.Null(result.Result);
            // The same refusal seen through TokenManager gives false and leaves no access token.
            Assert.False(await manager.Login("anna", "wrong"));
            Assert.Null(manager.GetAccessToken());
        }

        [Fact]
        public async Task FailedSignInWithLegacyFallbackThrows()
        {
            // The status is 200, so only success false with legacyFallbackAllowed true leads to
            // the exception.
            using var server = new LocalHttpServer((path, body) => (200, "{\"success\":false,\"legacyFallbackAllowed\":true}"));
            var manager = Manager(server, out _);

            await Assert.ThrowsAsync<LegacyLoginException>(() => manager.Login("anna", "pw"));
        }
    }
}
