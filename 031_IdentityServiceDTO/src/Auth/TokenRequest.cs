/*
 * Plain data holder with one settable string, Code; nothing here validates or defaults it.
 */
namespace IdentityService.DTO.Auth
{
    public class TokenRequest
    {
        public string Code { get; set; }
    }
}
