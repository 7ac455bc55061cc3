/*
 * Plain data holder with one settable string, Token, which stays null unless assigned.
 */
namespace IdentityService.DTO.Auth
{
    public class TokenLoginResponse
    {
        public string Token { get; set; }
    }
}
