/*
 * Saves, reads back and removes entries through ManageCredentials in the credential vault. Names
 * are made unique per call so the tests never see each other's entries. The tests check the round
 * trip of resource, user and password, the removal of every entry under one resource, and null
 * results when nothing matches.
 */
using System;
using CredentialManager;
using Xunit;

namespace Enterprise.Tests.CredentialManager
{
    public class ManageCredentialsTests
    {
        private readonly IManageCredentials credentials = new ManageCredentials();

        // The vault is shared by the whole process, so each test uses names of its own.
        private static string Unique(string name)
        {
            // The "N" format gives 32 hex digits with no hyphens, so the name stays one token
            // after the dash.
            return name + "-" + Guid.NewGuid().ToString("N");
        }

        [Fact]
        public void SavedCredentialsAreReadBackWithTheirPassword()
        {
            string app = Unique("app"), user = Unique("user");

            Assert.True(credentials.SaveCredentials(app, user, "secret"));

            var byBoth = credentials.GetSavedCredentials(app, user);
            var byResource = credentials.GetSavedCredentials(app);
            // This lookup leaves the resource argument empty and passes just the user. It must
            // still find exactly the one entry with its password.
            var byUser = credentials.GetAllSavedCredentials("", user);
            Assert.Equal(new[] { app, user, "secret" }, new[] { byBoth.Applicationname, byBoth.Username, byBoth.Password });
            Assert.Equal(new[] { app, user, "secret" }, new[] { byResource.Applicationname, byResource.Username, byResource.Password });
            Assert.Equal("secret", Assert.Single(byUser).Password);
        }

        [Fact]
        public void RemoveDeletesEveryEntryOfTheResource()
        {
            string app = Unique("app");
            credentials.SaveCredentials(app, Unique("first"), "one");
            credentials.SaveCredentials(app, Unique("second"), "two");

            credentials.RemoveSavedCredentials(app);

            // After removal, the all-entries lookup gives null rather than an empty collection.
            Assert.Null(credentials.GetAllSavedCredentials(app, ""));
        }

        [Fact]
        public void NothingStoredGivesNullAndRemovingNothingIsNoError()
        {
            string app = Unique("app");

            Assert.Null(credentials.GetSavedCredentials(app, Unique("user")));
            Assert.Null(credentials.GetAllSavedCredentials(app, ""));
            // Removing a resource with no entries must not throw.
            credentials.RemoveSavedCredentials(app);
        }
    }
}
