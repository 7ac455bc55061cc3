/*
 * Contract for the identity service calls that sign in, refresh tokens and request a password
 * reset. Each wraps the HTTP status, reason phrase and parsed body in a ResponseResult; the
 * ShortToken variants target the Basic endpoints.
 */
using IdentityService.DTO;
using System.Threading.Tasks;

namespace Authentication
{
    public interface ILoginClient
    {
         Task<ResponseResult<AuthResponse>> RefreshToken(string authToken, string refreshToken, string applicationName = null, string applicationVersion = null);
         Task<ResponseResult<bool>> SendResetTokenAsync(string loginName, int wlOperatorId);

        Task<ResponseResult<AuthResponse>> SignInUser(string username, string password);

        Task<ResponseResult<AuthResponse>> SignInUserShortToken(string username, string password);

        Task<ResponseResult<AuthResponse>> RefreshTokenShortToken(string authToken, string refreshToken, string applicationName = null, string applicationVersion = null);

    }
}
