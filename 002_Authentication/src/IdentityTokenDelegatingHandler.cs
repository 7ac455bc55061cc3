/*
 * HTTP pipeline stage that puts the current bearer token on every outgoing request and keeps it
 * fresh. Before sending, a missing or expired token is refreshed under a process-wide semaphore.
 * After sending, a 401 with both tokens present triggers one more refresh and a single resend of
 * the same request. A 403 becomes ForbiddenAccessException. Refreshing goes through a separate
 * HttpClient, then stores the new pair and reloads claims via ITokenManager.
 */
using System;
using System.Linq;
using System.Text;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using IdentityService.DTO;
using Microsoft.Extensions.Configuration;
using System.Net;
using System.Threading;

namespace Authentication
{
    public class IdentityTokenDelegatingHandler : DelegatingHandler
    {
        /// <summary>
        /// Static, so it serialises refreshes across every handler instance in the process, not
        /// only this one; a count of one lets a single refresh run at a time.
        /// </summary>
        private static readonly SemaphoreSlim semaphore = new SemaphoreSlim(1);

        private readonly string refreshURL;
        private readonly string userAgent;
        private readonly string version;

        private readonly HttpClient authClient;
        private readonly ITokenManager tokenManager;

        /// <summary>
        /// Read from IdentityShortToken, default false; when set, the Basic refresh endpoint is
        /// used, which matches the choice TokenManager makes for sign-in.
        /// </summary>
        private readonly bool UseShortToken;

        // New constructor to ensure we use a separate HttpClient, so we do not run into deadlock
        public IdentityTokenDelegatingHandler(IConfiguration configuration, HttpClient client, ITokenManager tokenManager)
            : base(new System.Net.Http.HttpClientHandler())
        {

            string identityURL = configuration["IdentityURL"];
            userAgent = configuration["UserAgent"];
            version = configuration["Version"];

            UseShortToken = configuration.GetValue<bool>("IdentityShortToken", false);

            authClient = client;
            this.tokenManager = tokenManager;

            if (UseShortToken)
            {
                refreshURL = $"{identityURL}/api/Auth/Refresh/Basic";
            }
            else
            {
                refreshURL = $"{identityURL}/api/Auth/Refresh";
            }
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (!tokenManager.IsAuthTokenTokenValid())
            {
                // Exceptions from RefreshTokens propagate out of SendAsync; the finally still
                // releases the semaphore, so later requests are not blocked.
                await semaphore.WaitAsync();
                try
                {
                    //making sure the token was not refreshed by a concurrent request
                    if (!tokenManager.IsAuthTokenTokenValid())
                    {
                        await RefreshTokens();
                    }
                }
                finally
                {
                    semaphore.Release();
                }
            }

            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", tokenManager.GetAccessToken());

            // The User-Agent product is added only when both UserAgent and Version are non-blank.
            if (!string.IsNullOrWhiteSpace(userAgent) && !string.IsNullOrWhiteSpace(version))
            {
                request.Headers.UserAgent.Add(new ProductInfoHeaderValue(userAgent, version));
            }

            var response = await base.SendAsync(request, cancellationToken);

            // Skipped when either token is blank, since there is nothing to refresh with; in that
            // case the 401 response is returned as is.
            if (response.StatusCode == HttpStatusCode.Unauthorized && !string.IsNullOrWhiteSpace(tokenManager.GetAccessToken()) && !string.IsNullOrWhiteSpace(tokenManager.GetRefreshToken()))
            {
                // try to get a new access token w/ the refresh token policies don't seem to be working. We can use this as a secondary way to authenticate when required.
                await semaphore.WaitAsync();
                try
                {
                    // Unlike the pre-send path there is no re-check here, so each concurrent 401
                    // performs its own refresh in turn.
                    await RefreshTokens();
                }
                finally
                {
                    semaphore.Release();
                }

                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", tokenManager.GetAccessToken());
                // The same request message is sent again with the replaced header; this second
                // response is final, with no further retry.
                response = await base.SendAsync(request, cancellationToken);
            }

            if (response.StatusCode == HttpStatusCode.Forbidden)
                throw new ForbiddenAccessException(request.Method, request.RequestUri?.ToString());

            return response;
        }

        /// <summary>
        /// Posts the current refresh token as JSON to refreshURL through authClient. On success
        /// with a true Success flag it stores the returned pair, which also re-derives the function
        /// list, and then reloads claims. A false flag throws a plain Exception. A 401 from the
        /// endpoint throws TokenRefreshFailedException, and any other failing status throws
        /// UnauthenticatedException carrying that status.
        /// </summary>
        private async Task RefreshTokens()
        {
            RefreshTokenRequest refreshTokenRequest = new RefreshTokenRequest
            {
                RefreshToken = tokenManager.GetRefreshToken()
            };

            var json = JsonSerializer.Serialize(refreshTokenRequest);
            var refreshTokenRequestMessage = new HttpRequestMessage(HttpMethod.Post, refreshURL)
            {
                Content = new StringContent(json, System.Text.Encoding.UTF8, "application/json")
            };
            
            if (!string.IsNullOrWhiteSpace(userAgent) && !string.IsNullOrWhiteSpace(version))
            {
                refreshTokenRequestMessage.Headers.UserAgent.Add(new ProductInfoHeaderValue(userAgent, version));
            }

            var refereshTokenClientResponse = await authClient.SendAsync(refreshTokenRequestMessage);

            if (refereshTokenClientResponse.IsSuccessStatusCode)
            {
                AuthResponse authResponse = await refereshTokenClientResponse.Content.ReadFromJsonAsync<AuthResponse>();
                if (!authResponse.Success)
                {
                    throw new Exception("Invalid credentials");
                }
                tokenManager.UpdateTokens(authResponse.Token, authResponse.RefreshToken);
                // updating the user claims with null will automatically get the default audience from the configuration.
                await tokenManager.UpdateUserClaims();
            }
            else
            {
                if (refereshTokenClientResponse.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new TokenRefreshFailedException("Must Re-Login");
                }
                else
                {
                    throw new UnauthenticatedException("Could not refresh token", refereshTokenClientResponse.StatusCode);
                }
            }
        }


    }
}
