/*
 * Exercises IdentityClientSecretsViewModel over a ClientSecretService that talks to the StandIn
 * ClientSecrets endpoint, which the constructor seeds with three secrets, ids 1 to 3. Each test
 * calls LoadData first, then changes rows through their properties, ObjectState, HandleNewEvent or
 * RowDoubleClick. SaveData sends each changed row according to its state. ScriptedIdentityDialog
 * plays the edit dialog: its Edit action changes the row it is shown, and its Response decides
 * whether the screen keeps that change.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using IdentityWPF.Repositories;
using IdentityWPF.Services;
using IdentityWPF.ViewModels;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.IdentityWPF
{
    public class IdentityClientSecretsViewModelTests : IDisposable
    {
        private const string Secrets = "/identity/api/ClientSecrets";
        private readonly StandIn standIn = new StandIn();

        public IdentityClientSecretsViewModelTests() =>
            standIn.Seed(Secrets, new { id = 1, name = "App", secret = "s1" }, new { id = 2, name = "Old", secret = "s2" }, new { id = 3, name = "Web", secret = "s3" });

        public void Dispose() => standIn.Dispose();

        private IdentityClientSecretsViewModel Screen(ScriptedIdentityDialog dialog)
        {
            var configuration = standIn.Configuration;
            var service = new ClientSecretService(new ClientSecretRepository(new HttpClient(), configuration), IdentitySetup.Mapper());
            return new IdentityClientSecretsViewModel(configuration, new EventAggregator(), service, dialog);
        }

        [Fact]
        public async Task Loading_lists_the_client_secrets_as_unchanged()
        {
            var screen = Screen(new ScriptedIdentityDialog());

            await screen.LoadData();

            Assert.Equal(new[] { "App", "Old", "Web" }, screen.ClientSecrets.Select(x => x.Name));
            Assert.All(screen.ClientSecrets, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
            // The busy indicator is off again once LoadData has finished.
            Assert.False(screen.ShowBusyIndicator);
        }

        [Fact]
        public async Task Saving_sends_each_change_by_its_state_and_keeps_the_services_copy()
        {
            // An added row takes its name from this dialog edit, so the new row is the one that
            // comes back as New.
            var screen = Screen(new ScriptedIdentityDialog { Edit = x => ((global::IdentityWPF.Presentations.ClientSecret)x).Name = "New" });
            await screen.LoadData();

            screen.ClientSecrets[0].Name = "App2";
            screen.ClientSecrets[1].ObjectState = ObjectState.Deleted;
            screen.HandleNewEvent();
            // One edit, one delete and one add are pending at this point.
            var saved = await screen.SaveData();

            Assert.True(saved);
            var reloaded = await new ClientSecretRepository(new HttpClient(), standIn.Configuration).GetClientSecrets();
            // Reading straight from the repository shows what the service now holds: id 1 renamed,
            // id 2 gone, id 3 untouched, and the added row given the next id, 4.
            Assert.Equal(new[] { (1, "App2"), (3, "Web"), (4, "New") }, reloaded.Select(x => (x.Id, x.Name)));
            // After the save the screen holds rows 3, 1 and 4 in that order, so a save does not
            // keep the loaded order.
            Assert.Equal(new[] { 3, 1, 4 }, screen.ClientSecrets.Select(x => x.Id));
            Assert.All(screen.ClientSecrets, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
            // Nothing is left to send.
            Assert.False(await screen.SaveData());
        }

        [Fact]
        public async Task A_cancelled_edit_dialog_puts_back_the_values_and_the_state()
        {
            var dialog = new ScriptedIdentityDialog { Response = System.Windows.Forms.DialogResult.Cancel, Edit = x => ((global::IdentityWPF.Presentations.ClientSecret)x).Secret = "changed" };
            var screen = Screen(dialog);
            await screen.LoadData();

            // The dialog changes the secret and then answers Cancel, so RowDoubleClick has to
            // restore both the old value s1 and the Unchanged state.
            screen.RowDoubleClick(screen.ClientSecrets[0]);

            Assert.Equal("s1", screen.ClientSecrets[0].Secret);
            Assert.Equal(ObjectState.Unchanged, screen.ClientSecrets[0].ObjectState);
        }
    }
}
