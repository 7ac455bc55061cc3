/*
 * Persistence contract for the access and refresh token pair, with caller-supplied fallback values
 * on read.
 */
namespace Authentication
{
    public interface ICredentialStore
    {
        void StoreTokens(string accessToken, string refreshToken);
        Token GetTokens(string defaultValueAuthToken, string defaultValueRefreshToken);
        void Clear();
    }
}
