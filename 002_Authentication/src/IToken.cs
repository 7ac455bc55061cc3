/*
 * Mutable holder for the access and refresh token pair.
 */
namespace Authentication
{
    public interface IToken
    {
        string AccessToken { get; set; }
        string RefreshToken { get; set; }
    }
}
