// Stand-in for the Windows password vault (Windows.Security.Credentials.PasswordCredential); the real one is part of Windows' runtime, which these machines lack.
namespace Windows.Security.Credentials
{
    /// <summary>
    /// One vault entry: resource, user name and password. Entries handed out by the vault's Find/RetrieveAll
    /// calls come without the password until RetrievePassword is called, as with the Windows vault.
    /// </summary>
    public sealed class PasswordCredential
    {
        private readonly PasswordVault vault;

        public PasswordCredential(string resource, string userName, string password)
        {
            Resource = resource;
            UserName = userName;
            Password = password;
        }

        internal PasswordCredential(PasswordVault vault, string resource, string userName, string password)
            : this(resource, userName, password)
        {
            this.vault = vault;
        }

        public string Resource { get; private set; }

        public string UserName { get; private set; }

        public string Password { get; private set; }

        /// <summary>
        /// Reads the password of this entry from the vault. Throws "element not found" when the entry is no
        /// longer stored; does nothing for a credential that did not come from the vault.
        /// </summary>
        public void RetrievePassword()
        {
            if (vault == null)
                return;
            Password = vault.ReadPassword(Resource, UserName);
        }
    }
}
