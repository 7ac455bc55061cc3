/*
 * Service-level counterpart of IIdentityClient: one asynchronous token refresh with no result.
 */
using System.Threading.Tasks;

namespace ExtensionStatus.Interfaces.Services
{
    public interface IIdentityService
    {
        Task RefreshTokens();
    }
}
