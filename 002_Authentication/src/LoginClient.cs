/*
 * Client for the identity service's sign-in, token refresh and password-reset endpoints, using its
 * own HttpClient and settings read once from configuration. The sign-in and refresh methods build
 * a request DTO and hand it to PostAsync. PostAsync serialises the DTO and optionally adds a
 * User-Agent. It returns a ResponseResult with the status and reason phrase, plus the parsed body
 * on success only. TokenManager treats a null Result as failure.
 */
using IdentityService.DTO;
using Microsoft.Extensions.Configuration;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace Authentication
{
    public class LoginClient : ILoginClient
    {
        private readonly HttpClient httpClient;
        /// <summary>
        /// Relative paths joined to IdentityURL with a slash. authpath keeps its trailing slash, so
        /// full sign-in posts to IdentityURL followed by /api/Auth/, while the short-token variants
        /// use the Basic paths.
        /// </summary>
        private readonly string authpath = "api/Auth/";
        private readonly string shortTokenAuthpath = "api/Auth/Basic";
        private readonly string passwordresetpath = "api/Identity/SendPasswordResetTokenFromLogin";
        private readonly string refreshpath = "api/Auth/Refresh";
        private readonly string shortRefreshpath = "api/Auth/Refresh/Basic";

        private readonly string identityUrl;
        private readonly int wlOperatorID;
        private readonly string application;
        private readonly string hostname;
        private readonly string clientSecret;

        /// <summary>
        /// Static, so AuthToken reads and writes one value shared by every LoginClient instance.
        /// </summary>
        private static string authToken;

        public string AuthToken { get => authToken; set => authToken = value; }

        public LoginClient(IConfiguration configuration)
        {
            // One HttpClient per LoginClient; with the per-dependency registration, each resolve
            // creates a new one.
            httpClient = new HttpClient();
            identityUrl = configuration["IdentityURL"];
            // A missing or non-numeric WLoperatorID leaves wlOperatorID at 0, because TryParse
            // sets its out value to zero on failure; for example "abc" gives 0.
            _ = int.TryParse(configuration["WLoperatorID"], out wlOperatorID);
            application = configuration["Application"];
            hostname = configuration["Hostname"];
            clientSecret = configuration["ClientSecret"];
        }

        /// <summary>
        /// Posts the login name and operator id. Result holds the boolean body only on success;
        /// otherwise it keeps its default false, while StatusCode and Message are still set from
        /// the response.
        /// </summary>
        public async Task<ResponseResult<bool>> SendResetTokenAsync(string loginName, int wlOperatorId)
        {

            var login = new LoginAndWLO
            {
                WlOperatorId = wlOperatorId,
                Login = loginName,
            };

            var passwordtokenUrl = identityUrl + "/" + passwordresetpath;

            var response = await httpClient.PostAsJsonAsync(passwordtokenUrl, login);

            ResponseResult<bool> result = new ResponseResult<bool>
            {
                StatusCode = response.StatusCode,
                Message = response.ReasonPhrase
            };

            if (response.IsSuccessStatusCode)
            {
                bool passwordResetSent = await response.Content.ReadFromJsonAsync<bool>();
                result.Result = passwordResetSent;
            }

            return result;

        }

        /// <summary>
        /// Sends the credentials to the full-token sign-in endpoint, together with the configured
        /// operator id, application, host name and client secret.
        /// </summary>
        public Task<ResponseResult<AuthResponse>> SignInUser(string username, string password)
        {
            AuthRequest auth = new AuthRequest
            {
                Username = username,
                Password = password,
                WlOperatorId = wlOperatorID,
                Application = application,
                HostName = hostname,
                ClientSecret = clientSecret
            };
            return PostAsync<AuthRequest, AuthResponse>($"{identityUrl}/{authpath}", auth);
        }

        /// <summary>
        /// Only the refresh token goes into the body; authToken is not sent. userAgent and
        /// applicationVersion become an optional User-Agent header.
        /// </summary>
        public Task<ResponseResult<AuthResponse>> RefreshToken(string authToken, string refreshToken, string userAgent = null, string applicationVersion = null)
        {

            RefreshTokenRequest tokenRequest = new RefreshTokenRequest
            {
                RefreshToken = refreshToken,
            };

            return PostAsync<RefreshTokenRequest, AuthResponse>($"{identityUrl}/{refreshpath}", tokenRequest, userAgent, applicationVersion);
        }


        /// <summary>
        /// Same request as SignInUser, posted to the Basic endpoint.
        /// </summary>
        public Task<ResponseResult<AuthResponse>> SignInUserShortToken(string username, string password)
        {
            AuthRequest auth = new AuthRequest
            {
                Username = username,
                Password = password,
                WlOperatorId = wlOperatorID,
                Application = application,
                HostName = hostname,
                ClientSecret = clientSecret
            };
            return PostAsync<AuthRequest, AuthResponse>($"{identityUrl}/{shortTokenAuthpath}", auth);
        }

        public Task<ResponseResult<AuthResponse>> RefreshTokenShortToken(string authToken, string refreshToken, string userAgent = null, string applicationVersion = null)
        {

            RefreshTokenRequest tokenRequest = new RefreshTokenRequest
            {
                RefreshToken = refreshToken,
            };

            return PostAsync<RefreshTokenRequest, AuthResponse>($"{identityUrl}/{shortRefreshpath}", tokenRequest, userAgent, applicationVersion);
        }


        /// <summary>
        /// Serialises value with default System.Text.Json options and posts it. On a non-success
        /// status Result stays default, which is null for reference types such as AuthResponse.
        /// </summary>
        private async Task<ResponseResult<TResult>> PostAsync<TValue, TResult>(string requestURI, TValue value, string userAgent = null, string applicationVersion = null)
        {
                ResponseResult<TResult> result = new ResponseResult<TResult>();

                var request = new HttpRequestMessage(HttpMethod.Post, requestURI);
                var json = JsonSerializer.Serialize<TValue>(value);
                request.Content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");

                // Both parts must be non-null; TokenManager.RefreshLogin passes them through from
                // its own callers.
                if (userAgent != null && applicationVersion != null)
                {
                    request.Headers.UserAgent.Add(new ProductInfoHeaderValue(userAgent, applicationVersion));
                }

                var response = await httpClient.SendAsync(request);
                result.StatusCode = response.StatusCode;
                result.Message = response.ReasonPhrase;
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadFromJsonAsync<TResult>();
                    result.Result = content;
                }

                return result;
        }

    }
}
