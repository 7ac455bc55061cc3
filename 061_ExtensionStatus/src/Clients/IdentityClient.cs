using Authentication;
using ExtensionStatus.Interfaces.Clients;
using Microsoft.Extensions.Configuration;
using System.Threading.Tasks;

namespace ExtensionStatus.Clients
{
    /// <summary>
    /// Refreshes the signed-in user's tokens through the shared token manager, sending the
    /// "UserAgent" and "Version" settings as the sign-in does.
    /// </summary>
    public class IdentityClient : IIdentityClient
    {
        private readonly ITokenManager tokenManager;
        private readonly IConfiguration configuration;

        public IdentityClient(ITokenManager tokenManager, IConfiguration configuration)
        {
            this.tokenManager = tokenManager;
            this.configuration = configuration;
        }

        public async Task RefreshTokens()
        {
            await tokenManager.RefreshLogin(configuration["UserAgent"], configuration["Version"]);
        }
    }
}
