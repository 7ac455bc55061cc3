// Stand-in for the Windows password vault (Windows.Security.Credentials.PasswordVault); the real one is part of Windows' runtime, which these machines lack.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Windows.Security.Credentials
{
    /// <summary>
    /// The vault of the current user, kept in memory for the life of the process: every instance sees the
    /// same entries. Resource and user name are matched case-insensitively, one entry per pair.
    /// As in Windows: Retrieve, FindAllByResource, FindAllByUserName and Remove fail with HResult
    /// 0x80070490 (element not found) when nothing matches, RetrieveAll returns an empty list, and only
    /// Retrieve hands back the password; the other look-ups leave it empty until RetrievePassword.
    /// </summary>
    public sealed class PasswordVault
    {
        private const int ElementNotFound = unchecked((int)0x80070490);

        private sealed class Entry
        {
            public string Resource;
            public string UserName;
            public string Password;
        }

        private static readonly object Sync = new object();
        private static readonly List<Entry> Entries = new List<Entry>();

        /// <summary>
        /// Stores the credential; an entry with the same resource and user name is replaced.
        /// Resource, user name and password must all be non-empty.
        /// </summary>
        public void Add(PasswordCredential credential)
        {
            if (credential == null)
                throw new ArgumentNullException(nameof(credential));
            RequireText(credential.Resource, "resource");
            RequireText(credential.UserName, "userName");
            RequireText(credential.Password, "password");

            lock (Sync)
            {
                Entry entry = Find(credential.Resource, credential.UserName);
                if (entry == null)
                {
                    Entries.Add(new Entry { Resource = credential.Resource, UserName = credential.UserName, Password = credential.Password });
                }
                else
                {
                    entry.Password = credential.Password;
                }
            }
        }

        public void Remove(PasswordCredential credential)
        {
            if (credential == null)
                throw new ArgumentNullException(nameof(credential));

            lock (Sync)
            {
                Entry entry = Find(credential.Resource, credential.UserName);
                if (entry == null)
                    throw NotFound();
                Entries.Remove(entry);
            }
        }

        /// <summary>
        /// Returns the entry with its password.
        /// </summary>
        public PasswordCredential Retrieve(string resource, string userName)
        {
            RequireText(resource, nameof(resource));
            RequireText(userName, nameof(userName));

            lock (Sync)
            {
                Entry entry = Find(resource, userName);
                if (entry == null)
                    throw NotFound();
                return new PasswordCredential(this, entry.Resource, entry.UserName, entry.Password);
            }
        }

        public IReadOnlyList<PasswordCredential> FindAllByResource(string resource)
        {
            RequireText(resource, nameof(resource));
            return FindAll(e => Same(e.Resource, resource), true);
        }

        public IReadOnlyList<PasswordCredential> FindAllByUserName(string userName)
        {
            RequireText(userName, nameof(userName));
            return FindAll(e => Same(e.UserName, userName), true);
        }

        public IReadOnlyList<PasswordCredential> RetrieveAll()
        {
            return FindAll(e => true, false);
        }

        internal string ReadPassword(string resource, string userName)
        {
            lock (Sync)
            {
                Entry entry = Find(resource, userName);
                if (entry == null)
                    throw NotFound();
                return entry.Password;
            }
        }

        private IReadOnlyList<PasswordCredential> FindAll(Func<Entry, bool> match, bool failWhenNone)
        {
            lock (Sync)
            {
                List<PasswordCredential> found = Entries.Where(match)
                    .Select(e => new PasswordCredential(this, e.Resource, e.UserName, ""))
                    .ToList();
                if (found.Count == 0 && failWhenNone)
                    throw NotFound();
                return found.AsReadOnly();
            }
        }

        private static Entry Find(string resource, string userName)
        {
            return Entries.FirstOrDefault(e => Same(e.Resource, resource) && Same(e.UserName, userName));
        }

        private static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        private static void RequireText(string value, string name)
        {
            // The vault rejects empty strings with E_INVALIDARG, which ArgumentException carries.
            if (string.IsNullOrEmpty(value))
                throw new ArgumentException("The parameter is incorrect.", name);
        }

        private static Exception NotFound()
        {
            return new COMException("Element not found.", ElementNotFound);
        }
    }
}
