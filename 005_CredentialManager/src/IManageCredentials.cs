/*
 * Contract for finding, saving and removing stored credentials keyed by resource and user name,
 * returned as Credential objects.
 */
using CredentialManager.DTO;
using System.Collections.Generic;

namespace CredentialManager
{
    public interface IManageCredentials
    {
        List<Credential> GetAllSavedCredentials(string resource, string username);
        Credential GetSavedCredentials(string resource, string username = "");
        void RemoveSavedCredentials(string resource);
        bool SaveCredentials(string resource, string username, string password = "");
    }
}
