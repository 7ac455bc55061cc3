/*
 * Plain data holder with three settable strings, Token, ClientSecret and Application, none of them
 * validated or defaulted.
 */
namespace IdentityService.DTO.Auth
{
    public class AuthTokenLoginRequest
    {
        public string Token { get; set; }
        public string ClientSecret { get; set; }
        public string Application { get; set; }
    }
}
