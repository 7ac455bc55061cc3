/*
 * Declares one asynchronous token refresh that returns no value.
 */
using System.Threading.Tasks;

namespace ExtensionStatus.Interfaces.Clients
{
    public interface IIdentityClient
    {
        Task RefreshTokens();
    }
}
