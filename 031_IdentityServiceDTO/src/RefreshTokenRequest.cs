namespace IdentityService.DTO
{
    /// <summary>
    /// Request to exchange a refresh token for a new token.
    /// </summary>
    public class RefreshTokenRequest : IAuthRequest
    {
        public string RefreshToken { get; set; }

        /// <summary>
        /// TRACK or API for the moment.
        /// </summary>
        public string Application { get; set; }
    }
}
