using System;

namespace IdentityService.DTO
{
    /// <summary>
    /// Result of a login or token exchange; when Success is false, LegacyFallbackAllowed still
    /// tells the caller whether to try the legacy login.
    /// </summary>
    public class AuthResponse
    {
        /// <summary>
        /// Indicates whether the authentication was sucessful or not.
        /// </summary>
        public bool Success { get; set; }

        public string Token { get; set; }

        public DateTime ExpiresOn { get; set; }

        public AuthUser User { get; set; }
        public string RefreshToken { get; set; }

        /// <summary>
        /// If true, the C# library shpuld call LEGACY_LOGIN even if the authentication was not successful.
        /// </summary>
        public bool LegacyFallbackAllowed { get; set; }
    }
}
