/*
 * Tests IdentityTokenDelegatingHandler between two StubHttpHandlers. identity answers refresh and
 * claims requests, and api stands for the protected service behind the handler. Client seeds
 * TokenManager with a chosen access token and refresh token "r1". Each test then sends one GET and
 * checks what reached api and identity, or which exception came back.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Authentication;
using Authentication.ClaimClient;
using Xunit;

namespace Enterprise.Tests.Authentication
{
    public class IdentityTokenDelegatingHandlerTests
    {
        /// <summary>
        /// Tokens are made once, with expiry relative to class load: Valid an hour ahead, Expired
        /// an hour back, and Renewed two hours ahead with another user name, so the Bearer header
        /// shows which one was sent.
        /// </summary>
        private static readonly string Valid = AuthTestSupport.Jwt(DateTime.UtcNow.AddHours(1), ("EmployeeUserName", "anna"));
        private static readonly string Expired = AuthTestSupport.Jwt(DateTime.UtcNow.AddHours(-1));
        private static readonly string Renewed = AuthTestSupport.Jwt(DateTime.UtcNow.AddHours(2), ("EmployeeUserName", "anna2"));

        private StubHttpHandler identity;
        private StubHttpHandler api;
        private TokenManager tokenManager;

        /// <summary>
        /// Identity answers refresh with refreshStatus (renewed pair on 200) and claims with function 7.
        /// </summary>
        private HttpClient Client(string accessToken, HttpStatusCode refreshStatus, Func<int, HttpStatusCode> apiStatus)
        {
            var config = AuthTestSupport.Config("http://localhost");
            // The answer depends only on the path. The refresh body always carries Renewed and
            // "r2", even under an error status, so a refused refresh is signalled by refreshStatus
            // alone.
            identity = new StubHttpHandler(r => r.RequestUri.AbsolutePath == "/api/Auth/Refresh"
                ? StubHttpHandler.Json(refreshStatus, $"{{\"success\":true,\"token\":\"{Renewed}\",\"refreshToken\":\"r2\"}}")
                : StubHttpHandler.Json(HttpStatusCode.OK, "[{\"type\":\"RF\",\"value\":\"7\"}]"));
            int sent = 0;
            // sent counts api requests from zero, so apiStatus(0) answers the first attempt and
            // apiStatus(1) the retry.
            api = new StubHttpHandler(r => new HttpResponseMessage(apiStatus(sent++)));

            var token = new Token();
            // The claim client and the delegating handler share the identity stub, so
            // identity.Calls holds both refresh and claims requests.
            tokenManager = new TokenManager(new LoginClient(config), token, new PassThroughStore(), new UserClaimClient(new HttpClient(identity), config), config);
            // The pair is seeded directly, without a sign-in round trip.
            tokenManager.UpdateTokens(accessToken, "r1");

            // Setting InnerHandler to api makes the stub the end of the pipeline, where the
            // finished request with its header is recorded.
            var handler = new IdentityTokenDelegatingHandler(config, new HttpClient(identity), tokenManager) { InnerHandler = api };
            return new HttpClient(handler);
        }

        [Fact]
        public async Task ValidTokenIsSentAsBearerWithoutRefresh()
        {
            var client = Client(Valid, HttpStatusCode.OK, _ => HttpStatusCode.OK);

            var response = await client.GetAsync("http://localhost/api/things");

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // Assert.Single also proves there was exactly one api request. The empty identity log
            // shows that a valid token triggers neither a refresh nor a claims fetch.
            Assert.Equal("Bearer " + Valid, Assert.Single(api.Calls).Authorization);
            Assert.Empty(identity.Calls);
        }

        [Fact]
        public async Task ExpiredTokenIsRefreshedBeforeTheRequest()
        {
            var client = Client(Expired, HttpStatusCode.OK, _ => HttpStatusCode.OK);

            await client.GetAsync("http://localhost/api/things");

            // The test expects the refresh to be the first identity call, ahead of any claims
            // request.
            var refresh = identity.Calls[0];
            Assert.Equal("/api/Auth/Refresh", refresh.Path);
            // The refresh request body names the seeded "r1" under RefreshToken.
            Assert.Equal("r1", JsonDocument.Parse(refresh.Body).RootElement.GetProperty("RefreshToken").GetString());
            Assert.Equal("Bearer " + Renewed, Assert.Single(api.Calls).Authorization);
            Assert.Equal("r2", tokenManager.GetRefreshToken());
            // The only source of function 7 is the claims answer, so this passes only if claims
            // were loaded during the refresh path.
            Assert.True(tokenManager.ValidateEmployeeAccessToFunction(7));
        }

        [Fact]
        public async Task UnauthorizedAnswerForcesRefreshAndOneRetry()
        {
            // The first attempt gets 401 and every later one gets 200.
            var client = Client(Valid, HttpStatusCode.OK, n => n == 0 ? HttpStatusCode.Unauthorized : HttpStatusCode.OK);

            var response = await client.GetAsync("http://localhost/api/things");

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // The first attempt carries the original token and the retry carries the renewed one.
            Assert.Equal(new[] { "Bearer " + Valid, "Bearer " + Renewed }, new[] { api.Calls[0].Authorization, api.Calls[1].Authorization });
        }

        [Fact]
        public async Task RefusedRefreshDemandsNewSignIn()
        {
            var client = Client(Expired, HttpStatusCode.Unauthorized, _ => HttpStatusCode.OK);

            await Assert.ThrowsAsync<TokenRefreshFailedException>(() => client.GetAsync("http://localhost/api/things"));
            // With the refresh refused, nothing reaches the API.
            Assert.Empty(api.Calls);
        }

        [Fact]
        public async Task ForbiddenAnswerBecomesForbiddenAccessException()
        {
            var client = Client(Valid, HttpStatusCode.OK, _ => HttpStatusCode.Forbidden);

            var ex = await Assert.ThrowsAsync<ForbiddenAccessException>(() => client.GetAsync("http://localhost/api/things"));
            // Path holds the full request URL, not just its path part.
            Assert.Equal("http://localhost/api/things", ex.Path);
        }
    }
}
