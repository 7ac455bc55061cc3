using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Caliburn.Micro;
using IdentityWPF.Presentations;
using IdentityWPF.Repositories;
using IdentityWPF.Services;
using IdentityWPF.ViewModels;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.IdentityWPF
{
    public class IdentityClientSecretFunctionListViewModelTests
    {
        private static IdentityGateway Gateway() => new IdentityGateway()
            .On("GET /api/ClientSecrets?showSimple=true", "[{\"id\":3,\"name\":\"App\"}]")
            .On("GET /api/Functions", "[{\"id\":7,\"name\":\"Read\"}]")
            .On("GET /api/ClientSecretFunctions/3", "[{\"id\":1,\"clientSecretId\":3,\"functionId\":7},{\"id\":2,\"clientSecretId\":3,\"functionId\":8}]");

        private static IdentityClientSecretFunctionListViewModel Screen(IdentityGateway gateway, ScriptedIdentityDialog dialog)
        {
            var configuration = IdentitySetup.Configuration();
            var http = new HttpClient(gateway);
            var mapper = IdentitySetup.Mapper();
            return new IdentityClientSecretFunctionListViewModel(configuration, new EventAggregator(),
                new ClientSecretFunctionService(new ClientSecretFunctionRepository(http, configuration), mapper),
                new ClientSecretService(new ClientSecretRepository(http, configuration), mapper),
                new FunctionService(new FunctionRepository(http, configuration)), dialog);
        }

        [Fact]
        public async Task Only_a_client_secret_filter_loads_its_functions_named_from_the_lookups()
        {
            var gateway = Gateway();
            var screen = Screen(gateway, new ScriptedIdentityDialog());

            await screen.LoadData();
            Assert.DoesNotContain(gateway.Requests, r => r.StartsWith("GET /api/ClientSecretFunctions"));

            screen.Filters = new Dictionary<string, List<string>> { ["ClientSecret"] = new List<string> { "3" } };
            await screen.LoadData();

            Assert.Equal(new[] { ("App", "Read"), ("App", (string)null) }, screen.ClientSecretFunctions.Select(x => (x.ClientSecretName, x.FunctionName)));
            Assert.All(screen.ClientSecretFunctions, x => Assert.Equal(ObjectState.Unmodified, x.ObjectState));
            // The lookups are fetched once.
            Assert.Single(gateway.Requests, "GET /api/Functions");
        }

        [Fact]
        public async Task A_link_added_through_the_dialog_is_posted_and_replaced_by_the_services_copy()
        {
            var gateway = Gateway().On("POST /api/ClientSecretFunctions", "{\"id\":5,\"clientSecretId\":3,\"functionId\":7}");
            var dialog = new ScriptedIdentityDialog { Edit = x => { var f = (ClientSecretFunction)x; f.ClientSecretId = 3; f.FunctionId = 7; } };
            var screen = Screen(gateway, dialog);
            await screen.LoadData();

            screen.HandleNewEvent();
            var added = Assert.Single(screen.ClientSecretFunctions);
            Assert.Equal((ObjectState.Added, "App", "Read"), (added.ObjectState, added.ClientSecretName, added.FunctionName));

            Assert.True(await screen.SaveData());

            Assert.Contains("\"FunctionId\":7", gateway.Bodies.Last());
            var saved = Assert.Single(screen.ClientSecretFunctions);
            Assert.Equal((5, ObjectState.Unmodified, "App", "Read"), (saved.Id, saved.ObjectState, saved.ClientSecretName, saved.FunctionName));
        }
    }
}
