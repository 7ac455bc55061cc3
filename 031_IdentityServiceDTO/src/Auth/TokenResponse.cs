/*
 * Plain data holder pairing a Token string with a RefreshToken string; both stay null unless
 * assigned.
 */
namespace IdentityService.DTO.Auth
{
    public class TokenResponse
    {
        public string Token { get; set; }
        public string RefreshToken { get; set; }
    }
}
