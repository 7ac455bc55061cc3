/*
 * Runs the desktop login: it restores remembered credentials and the language, tries a silent
 * login with a stored refresh token, and falls back to a login dialog. StartLogin calls
 * ReadLoginInformation first, so the shared static values on Helper (Username, Password,
 * RememberMe) and Translation.CurrentLanguage are filled before either path needs them. After a
 * successful dialog login, SaveLoginInformation writes the operator ID. Depending on RememberMe,
 * it then either stores the credentials and tokens or clears them through
 * RemoveSavedLoginInformation.
 */
using Autofac;
using Authentication;
using CredentialManager;
using CredentialManager.DTO;
using DependencyInjection;
using Microsoft.Extensions.Configuration;
using System;
using System.Net;
using System.Windows.Forms;
using Translations;

namespace jalvoTra.Authentication
{
    public class LoginHandler
    {
        private readonly IRegistryHandler registryHandler;
        private readonly LoginValidator loginValidator;
        private readonly ITokenManager tokenManager;
        private readonly IManageCredentials manageCredentials;
        private readonly IConfiguration configuration;

        public LoginHandler(IRegistryHandler registryHandler,
            LoginValidator loginValidator,
            ITokenManager tokenManager,
            IManageCredentials manageCredentials,
            IConfiguration configuration)
        {
            this.registryHandler = registryHandler;
            this.loginValidator = loginValidator;
            this.tokenManager = tokenManager;
            this.manageCredentials = manageCredentials;
            this.configuration = configuration;
        }

        /// <summary>
        /// Returns true only when RefreshLogin succeeds or the dialog reports success. Any
        /// exception from RefreshLogin is swallowed and counts as a failed refresh, so the user
        /// gets the dialog instead of an error.
        /// </summary>
        public bool StartLogin()
        {
            string storedRefreshToken;
            int savedCompanyID = 0;
            bool isLoginValidated = false;

            //read remember me values
            ReadLoginInformation();

            // This is a process-wide ServicePointManager setting: later HTTP requests send their
            // body without first waiting for a 100 Continue reply.
            ServicePointManager.Expect100Continue = false;

            using (RegEdit r = new RegEdit())
            {
                // The saved company ID is passed to both the refresh login and the dialog, so it
                // is read before either path is chosen.
                savedCompanyID = r.Company;
            }
            storedRefreshToken = tokenManager.GetRefreshToken();

            // Without a stored refresh token a silent login is impossible, so the dialog opens
            // directly with autologin set to true.
            if (string.IsNullOrEmpty(storedRefreshToken))
            {
                return HandleLoginForm(true, savedCompanyID);
            }
            else
            {
                try
                {
                    isLoginValidated = loginValidator.RefreshLogin(Translation.CurrentLanguage, Helper.WLOperatorID, savedCompanyID);
                }
                catch (Exception)
                {
                }
                // A false result from RefreshLogin and an exception from it end up here alike, and
                // both are answered with the dialog.
                if (!isLoginValidated)
                {
                    return HandleLoginForm(true, savedCompanyID);
                }
            }

            return isLoginValidated;
        }

        /// <summary>
        /// If the dialog is closed with anything but OK, nothing is saved and the method returns
        /// false. Login information is saved before the cache data is loaded, and both steps run
        /// only when the form reports loginSuccess.
        /// </summary>
        public bool HandleLoginForm(bool autologin, int companyID, bool RunAsync = false)
        {
            RadLoginForm radLoginFm = new RadLoginForm();
            radLoginFm.Password = Helper.Password;
            radLoginFm.Username = Helper.Username;
            radLoginFm.AutoLogin = autologin;
            radLoginFm.Language = Translation.CurrentLanguage;
            radLoginFm.rememberme = Helper.RememberMe;
            radLoginFm.companyID = companyID;

            if (radLoginFm.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            if (radLoginFm.loginSuccess)
            {
                SaveLoginInformation();
                Helper.LoadCacheData();
            }

            return radLoginFm.loginSuccess;
        }

        void ReadLoginInformation()
        {
            // The credential store is keyed by the "Application" configuration value. A non-null
            // result turns RememberMe on, so the dialog opens pre-filled and the remember-me box
            // checked.
            Credential credential = manageCredentials.GetSavedCredentials(configuration["Application"], "");
            if (credential!=null)
            {
                Helper.Username = credential.Username;
                Helper.Password = credential.Password;
                Helper.RememberMe = true;
            }
            // "da" is passed as the second argument of GetValue, as the language to fall back on.
            Translation.CurrentLanguage = registryHandler.GetValue("language", "da");
            // The token manager is resolved from the container here instead of using the injected
            // field. GetStoredToken runs before StartLogin asks for the refresh token.
            ITokenManager tokenManager = IOC.diContainer.Resolve<ITokenManager>();
            tokenManager.GetStoredToken();
        }

        void SaveLoginInformation()
        {
            // The operator ID is written under "database" on every successful login, whether or
            // not RememberMe is set.
            registryHandler.SetValue("database", Helper.WLOperatorID.ToString());

            // Credentials and both tokens are kept only with RememberMe. Otherwise every saved
            // value is removed, so an unchecked box also wipes data left by an earlier remembered
            // login.
            if (Helper.RememberMe)
            {
                manageCredentials.SaveCredentials(configuration["Application"], Helper.Username, Helper.Password);
                registryHandler.SetValue("rememberme", Helper.RememberMe.ToString());
                registryHandler.SetValue("refreshtoken", tokenManager.GetRefreshToken());
                registryHandler.SetValue("authtoken", tokenManager.GetAccessToken());
            }
            else
            {
                RemoveSavedLoginInformation();
            }
        }

        /// <summary>
        /// The flag is cleared first, so "rememberme" is written as "False" instead of being
        /// removed. The user, pass and token registry values and the credential-store entry are
        /// deleted.
        /// </summary>
        public void RemoveSavedLoginInformation()
        {
            Helper.RememberMe = false;

            IRegistryHandler regHandler = IOC.diContainer.Resolve<IRegistryHandler>();
            regHandler.RemoveValue("user", false);
            regHandler.RemoveValue("pass", false);
            regHandler.SetValue("rememberme", Helper.RememberMe.ToString());
            regHandler.RemoveValue("authtoken", false);
            regHandler.RemoveValue("refreshtoken", false);
            manageCredentials.RemoveSavedCredentials(configuration["Application"]);
        }
    }
}
