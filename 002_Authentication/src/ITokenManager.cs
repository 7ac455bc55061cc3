/*
 * Contract for the shared token state: loading, storing and clearing tokens, signing in and
 * refreshing, reading expiry and employee claims from the access token, and checking function ids
 * against the list loaded from claims.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Authentication
{
    public interface ITokenManager
    {
        List<int> AuthTokenFunctions { get; set; }
        void GetStoredToken();
        void ClearTokens();
        Task<bool> RefreshLogin(string applicationName = null, string applicationVersion = null);
        Task<bool> Login(string username, string password);
        void UpdateTokens(string authToken, string refreshToken);
        bool ValidateEmployeeAccessToFunction(int function);
        bool IsAuthTokenTokenValid();
        bool HasIdentityToken();
        string GetAccessToken();
        string GetRefreshToken();

        string GetUsername();
        
        int GetEmployeeCompanyId();

        int GetEmployeeId();

        int GetEmployeeWLOperatorId();
        Task UpdateUserClaims(string audience = null);
    }
}
