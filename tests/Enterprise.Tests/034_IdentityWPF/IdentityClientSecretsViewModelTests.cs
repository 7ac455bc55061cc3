using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Caliburn.Micro;
using IdentityWPF.Repositories;
using IdentityWPF.Services;
using IdentityWPF.ViewModels;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.IdentityWPF
{
    public class IdentityClientSecretsViewModelTests
    {
        private const string Secrets =
            "[{\"id\":1,\"name\":\"App\",\"secret\":\"s1\"},{\"id\":2,\"name\":\"Old\",\"secret\":\"s2\"},{\"id\":3,\"name\":\"Web\",\"secret\":\"s3\"}]";

        private static IdentityClientSecretsViewModel Screen(IdentityGateway gateway, ScriptedIdentityDialog dialog)
        {
            var configuration = IdentitySetup.Configuration();
            var service = new ClientSecretService(new ClientSecretRepository(new HttpClient(gateway), configuration), IdentitySetup.Mapper());
            return new IdentityClientSecretsViewModel(configuration, new EventAggregator(), service, dialog);
        }

        [Fact]
        public async Task Loading_lists_the_client_secrets_as_unchanged()
        {
            var gateway = new IdentityGateway().On("GET /api/ClientSecrets?showSimple=false", Secrets);
            var screen = Screen(gateway, new ScriptedIdentityDialog());

            await screen.LoadData();

            Assert.Equal(new[] { "App", "Old", "Web" }, screen.ClientSecrets.Select(x => x.Name));
            Assert.All(screen.ClientSecrets, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
            Assert.False(screen.ShowBusyIndicator);
        }

        [Fact]
        public async Task Saving_sends_each_change_by_its_state_and_keeps_the_services_copy()
        {
            var gateway = new IdentityGateway()
                .On("GET /api/ClientSecrets?showSimple=false", Secrets)
                .On("PUT /api/ClientSecrets", "{\"id\":1,\"name\":\"App2\"}")
                .On("POST /api/ClientSecrets", "{\"id\":9,\"name\":\"New\",\"showAllFunctions\":true}");
            var screen = Screen(gateway, new ScriptedIdentityDialog { Edit = x => ((global::IdentityWPF.Presentations.ClientSecret)x).Name = "New" });
            await screen.LoadData();

            screen.ClientSecrets[0].Name = "App2";
            screen.ClientSecrets[1].ObjectState = ObjectState.Deleted;
            screen.HandleNewEvent();
            var saved = await screen.SaveData();

            Assert.True(saved);
            Assert.Equal(new[] { "PUT /api/ClientSecrets", "DELETE /api/ClientSecrets/2", "POST /api/ClientSecrets" }, gateway.Requests.Skip(1));
            Assert.Contains("\"Name\":\"New\"", gateway.Bodies.Last());
            Assert.Equal(new[] { 3, 1, 9 }, screen.ClientSecrets.Select(x => x.Id));
            Assert.All(screen.ClientSecrets, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
            // Nothing is left to send.
            Assert.False(await screen.SaveData());
        }

        [Fact]
        public async Task A_cancelled_edit_dialog_puts_back_the_values_and_the_state()
        {
            var gateway = new IdentityGateway().On("GET /api/ClientSecrets?showSimple=false", Secrets);
            var dialog = new ScriptedIdentityDialog { Response = System.Windows.Forms.DialogResult.Cancel, Edit = x => ((global::IdentityWPF.Presentations.ClientSecret)x).Secret = "changed" };
            var screen = Screen(gateway, dialog);
            await screen.LoadData();

            screen.RowDoubleClick(screen.ClientSecrets[0]);

            Assert.Equal("s1", screen.ClientSecrets[0].Secret);
            Assert.Equal(ObjectState.Unchanged, screen.ClientSecrets[0].ObjectState);
        }
    }
}
