/*
 * Sends account-lifecycle calls to the identity service: scheduled password-reset tokens, user
 * detail updates, deletion and refresh-token expiry. All four methods are explicit interface
 * implementations, so they can only be reached through IIdentityApiClient. Failures are handled
 * differently in each one. SendResetTokenAsync throws ApiException, UpdateIdentityUser turns
 * failure into false, DeleteIdentityUser returns only the success flag, and
 * ExpireUserRefreshTokens returns the status and reason in a ResponseResult.
 */
using IdentityService.DTO;
using Microsoft.Extensions.Configuration;
using RoleSystem;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.IdentityAPI
{
    public class IdentityApiClient : IIdentityApiClient
    {
        readonly HttpClient httpClient;
        private readonly string identityUrl;
        /// <summary>
        /// These paths have no leading slash, and each request joins them to identityUrl with a
        /// single "/".
        /// </summary>
        private readonly string sendscheduledpasswordresettokenspath = "api/Identity/SendScheduledPasswordResetTokens";
        private readonly string updateuserpath = "api/Identity/UpdateUser";
        private readonly string deleteuserpath = "api/Identity/DeleteUser";
        private readonly string closeduserpath = "api/Identity/ExpireUserRefreshTokens";

        public IdentityApiClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            identityUrl = configuration["IdentityURL"];
        }

        async Task<ResponseResult<bool>> IIdentityApiClient.SendResetTokenAsync(List<UserResetDetails> userResetDetails, DateTime scheduledDate)
        {
            // ToUniversalTime treats a DateTime of Unspecified kind as local time, so that value
            // is shifted by the local offset. A DateTime of Utc kind passes through unchanged.
            var userResets = new ScheduledUserReset() {UserResetDetails = userResetDetails, ScheduledDate = scheduledDate.ToUniversalTime() };
            string requestURI = identityUrl+"/"+ sendscheduledpasswordresettokenspath;
            var response = await httpClient.PostAsJsonAsync(requestURI, userResets);
            if (!response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                // This is the fallback message when the body has no user text. For example, a 400
                // with body "Bad request" becomes "(Code: 400)".
                var userfriendlymessage = $"(Code: {(int)response.StatusCode})";
                if (content.StartsWith("UserMessage: "))
                {
                    // Replace removes every occurrence of the marker, not just the prefix. A body
                    // of "UserMessage: Date in the past" surfaces as "Date in the past".
                    userfriendlymessage = content.Replace("UserMessage: ", "");
                }

                throw new ApiException()
                {
                    StatusCode = (int)response.StatusCode,
                    Content = content,
                    UserFriendlyMessage = userfriendlymessage
                };
            }

            // Only success reaches this point, because every failing status threw above.
            ResponseResult<bool> result = new ResponseResult<bool>()
            {
                StatusCode = response.StatusCode,
                Message = response.ReasonPhrase
            };

            if (response.IsSuccessStatusCode)
            {
                var responseContent = await response.Content.ReadFromJsonAsync<bool>();
                result.Result = responseContent;
            }

            return result;
        }

        async Task<bool> IIdentityApiClient.UpdateIdentityUser(int employeeID, string username, string emailaddress)
        {
            var userDetails = new UserDetails()
            {
                EmployeeID = employeeID,
                Username = username,
                Emailaddress = emailaddress
            };

            string requestURI = identityUrl+"/" + updateuserpath;
            var response = await httpClient.PostAsJsonAsync(requestURI, userDetails);

            // This wrapper only carries the value out, and its status and reason are dropped. A
            // failing status therefore returns false, just like a body of false.
            ResponseResult<bool> result = new ResponseResult<bool>()
            {
                StatusCode = response.StatusCode,
                Message = response.ReasonPhrase
            };

            if (response.IsSuccessStatusCode)
            {
                var responseContent = await response.Content.ReadFromJsonAsync<bool>();
                result.Result = responseContent;
            }

            return result.Result;
        }

        async Task<bool> IIdentityApiClient.DeleteIdentityUser(int employeeID)
        {
            // The employee ID goes in the query string of a GET, and the response body is never
            // read.
            string requestURI = $"{identityUrl}/{deleteuserpath}?employeeID={employeeID}";
            var response = await httpClient.GetAsync(requestURI);

            return response.IsSuccessStatusCode;
        }

        async Task<ResponseResult<bool>> IIdentityApiClient.ExpireUserRefreshTokens(int employeeID, DateTime closedDate)
        {
            var closedDetails = new UserClosedDetails()
            {
                EmployeeID = employeeID,
                ClosedDate = closedDate
            };
            string requestURI = identityUrl + "/" + closeduserpath;
            var response = await httpClient.PostAsJsonAsync(requestURI, closedDetails);

            // Failures here are returned instead of thrown or collapsed. Result stays false, and
            // StatusCode and Message describe the response.
            ResponseResult<bool> result = new ResponseResult<bool>()
            {
                StatusCode = response.StatusCode,
                Message = response.ReasonPhrase
            };

            if (response.IsSuccessStatusCode)
            {
                var responseContent = await response.Content.ReadFromJsonAsync<bool>();
                result.Result = responseContent;
            }

            return result;
        }
    }
}
