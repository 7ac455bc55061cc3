/*
 * Wraps the Windows PasswordVault to save, find and delete credentials, copying vault entries into
 * Credential objects. Its methods are implemented explicitly, so callers reach them only through
 * IManageCredentials, and both lookups share a private GetAllSavedCredentials. Lookups and removal
 * ignore only exceptions with the ElementNotFound HResult, while saving turns any exception into
 * false. Each call creates its own vault, so no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CredentialManager.DTO;
using Windows.Security.Credentials;

namespace CredentialManager
{
    public class ManageCredentials : IManageCredentials
    {
        /// <summary>
        /// HResult compared against caught exceptions; a match is treated as nothing found rather
        /// than as an error.
        /// </summary>
        private const int ElementNotFound = unchecked((int)0x80070490);

        /// <summary>
        /// Returns the first match or null; with the default empty username,
        /// GetSavedCredentials("app") returns the first credential stored under "app".
        /// </summary>
        Credential IManageCredentials.GetSavedCredentials(string resource, string username)
        {
            List<Credential> credentialsList = GetAllSavedCredentials(resource, username);
            if (credentialsList == null || credentialsList.Count == 0)
                return null;
            else
                return credentialsList.FirstOrDefault();
        }

        List<Credential> IManageCredentials.GetAllSavedCredentials(string resource, string username)
        {
            // Forwards to the private method, which GetSavedCredentials calls directly because
            // explicit implementations can't be called by name.
            return GetAllSavedCredentials(resource, username);
        }

        private List<Credential> GetAllSavedCredentials(string resource, string username)
        {
            PasswordVault vault = new PasswordVault();
            IReadOnlyList<PasswordCredential> passwordCredentialList = null;
            List<Credential> credentialsList = new List<Credential>();

            try
            {
                // Empty strings act as wildcards: both empty returns everything, and one empty
                // searches by the other; null is not treated as empty.
                if (resource == "" && username == "")
                {
                    passwordCredentialList = vault.RetrieveAll();
                }
                else if (username == "")
                {
                    passwordCredentialList = vault.FindAllByResource(resource);
                }
                else if (resource == "")
                {
                    passwordCredentialList = vault.FindAllByUserName(username);
                }
                else
                {
                    // With both given, a single exact lookup is wrapped in a list so the code
                    // below handles every branch the same way.
                    PasswordCredential creds = vault.Retrieve(resource, username);
                    if (creds != null)
                    {
                        passwordCredentialList = new List<PasswordCredential>() { creds };
                    }
                }
            }
            catch (Exception ex)
            {
                // A not-found lookup leaves passwordCredentialList null, which falls through to
                // the null return below; other errors propagate.
                if (ex.HResult != ElementNotFound)
                {
                    throw;
                }
            }

            if (passwordCredentialList == null || passwordCredentialList.Count == 0)
                return null;
            else
            {
                foreach (PasswordCredential item in passwordCredentialList)
                {
                    // Loads the password into the vault item so the Password copied below is
                    // filled in.
                    item.RetrievePassword();
                    Credential c = new Credential
                    {
                        Applicationname = item.Resource,
                        Username = item.UserName,
                        Password = item.Password
                    };
                    credentialsList.Add(c);
                }
                return credentialsList;
            }
        }

        void IManageCredentials.RemoveSavedCredentials(string resource)
        {
            var vault = new PasswordVault();
            IReadOnlyList<PasswordCredential> passwordCredentialList = null;

            try
            {
                // Deletes every credential under the resource, whatever its user name; a resource
                // with none is a no-op through the ElementNotFound catch.
                passwordCredentialList = vault.FindAllByResource(resource);
                if (passwordCredentialList != null)
                {
                    foreach (PasswordCredential item in passwordCredentialList)
                    {
                        vault.Remove(item);
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.HResult != ElementNotFound)
                {
                    throw;
                }
            }
        }

        bool IManageCredentials.SaveCredentials(string resource, string username, string password)
        {
            try
            {
                var vault = new PasswordVault();
                var credential = new PasswordCredential(resource, username, password);
                vault.Add(credential);

                return true;
            }
            catch (Exception)
            {
                // Any failure is reported only as false, and the exception itself is discarded.
                return false;
            }
        }
    }
}
