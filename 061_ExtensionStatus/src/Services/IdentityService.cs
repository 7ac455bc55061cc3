/*
 * Passes a token refresh straight to the identity client; the view model calls it when the hub
 * connection starts reconnecting.
 */
using ExtensionStatus.Interfaces.Clients;
using ExtensionStatus.Interfaces.Services;
using System;
using System.Threading.Tasks;

namespace ExtensionStatus.Services
{
    public class IdentityService : IIdentityService
    {
        private readonly IIdentityClient client;
        public IdentityService(IIdentityClient client)
        {
            this.client = client;
        }

        public async Task RefreshTokens()
        {
            await client.RefreshTokens();
        }
    }
}
