/*
 * Credential store backed by IRegistryHandler values named authtoken and refreshtoken. Reads pass
 * the caller's fallbacks through. Writes happen only while saved credentials exist for the
 * configured Application, and Clear removes both values unconditionally.
 */
using CredentialManager;
using DependencyInjection;
using Microsoft.Extensions.Configuration;

namespace Authentication
{
    public class TokenRegistryStore : ICredentialStore
    {

        private readonly IRegistryHandler registryHandler;
        private readonly IManageCredentials manageCredentials;
        private readonly IConfiguration configuration;

        public TokenRegistryStore(IRegistryHandler registryHandler,
                                  IManageCredentials manageCredentials,
                                  IConfiguration configuration)
        {
            this.registryHandler = registryHandler;
            this.manageCredentials = manageCredentials;
            this.configuration = configuration;
        }
        /// <summary>
        /// The fallback arguments go to GetValue as its second parameter; a new Token is built on
        /// every call.
        /// </summary>
        public Token GetTokens(string defaultValueAuthToken, string defaultValueRefreshToken)
        {
            string authToken = registryHandler.GetValue("authtoken", defaultValueAuthToken);
            string refreshToken = registryHandler.GetValue("refreshtoken", defaultValueRefreshToken);

            return new Token
            {
                AccessToken = authToken,
                RefreshToken = refreshToken
            };
        }

        public void StoreTokens(string accessToken, string refreshToken)
        {
            // Re-evaluated on each store call, so tokens stop being written as soon as the saved
            // username or password is removed.
            if (RememberCredentials)
            {
                registryHandler.SetValue("authtoken", accessToken);
                registryHandler.SetValue("refreshtoken", refreshToken);
            }
        }

        /// <summary>
        /// Not gated by RememberCredentials, so values written earlier are removed even after
        /// credentials stop being saved.
        /// </summary>
        public void Clear()
        {
            registryHandler.RemoveValue("authtoken");
            registryHandler.RemoveValue("refreshtoken");
        }

        /// <summary>
        /// True only when the saved credential for configuration["Application"] exists and has both
        /// a non-empty username and a non-empty password.
        /// </summary>
        private bool RememberCredentials
        {
            get
            {
                CredentialManager.DTO.Credential credential = manageCredentials.GetSavedCredentials(configuration["Application"]);

                if (credential != null && !string.IsNullOrEmpty(credential?.Username) && !string.IsNullOrEmpty(credential?.Password))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
