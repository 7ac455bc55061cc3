/*
 * Fetches the current user's claims from the identity service's Claims endpoint through the
 * injected HttpClient, using IdentityURL as the base and DefaultAudience when no audience is
 * given. Any non-success status yields an empty list rather than an exception.
 */
using CommonDTO;
using IdentityService.DTO;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Authentication.ClaimClient
{
    public class UserClaimClient : IUserClaimClient
    {
        private readonly HttpClient client;
        private readonly string identityUrl;
        private readonly string defaultAudience;
        public UserClaimClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            identityUrl = configuration["IdentityURL"];
            defaultAudience = configuration.GetValue<string>("DefaultAudience", "");
        }

        public async Task<List<ClaimDTO>> GetUserClaims(string audience = null)
        {
            // Null and empty both fall back to the configured default, which is itself empty when
            // DefaultAudience is absent.
            if (String.IsNullOrEmpty(audience))
            {
                audience = defaultAudience;
            }

            var response = await client.GetAsync($"{identityUrl}/api/Claims/UserClaims?audience={audience}");

            if(!response.IsSuccessStatusCode)
            {
                return new List<ClaimDTO>();
            }

            var claims = await response.Content.ReadFromJsonAsync<List<ClaimDTO>>();
            return claims;
        }
    }
}
