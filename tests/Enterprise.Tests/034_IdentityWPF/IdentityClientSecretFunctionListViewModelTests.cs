/*
 * Drives IdentityClientSecretFunctionListViewModel against the StandIn identity endpoints, using
 * real services and repositories over one HttpClient and the AutoMapper profile from
 * IdentitySetup. The constructor seeds one client secret (id 3) and one function (id 7), which the
 * screen uses as lookups to fill in names. ScriptedIdentityDialog answers the edit dialog, so
 * HandleNewEvent can add a row without a window. LoadData and SaveData then move rows through the
 * service and back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using IdentityWPF.Presentations;
using IdentityWPF.Repositories;
using IdentityWPF.Services;
using IdentityWPF.ViewModels;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.IdentityWPF
{
    public class IdentityClientSecretFunctionListViewModelTests : IDisposable
    {
        private readonly StandIn standIn = new StandIn();

        public IdentityClientSecretFunctionListViewModelTests()
        {
            standIn.Seed("/identity/api/ClientSecrets", new { id = 3, name = "App" });
            standIn.Seed("/identity/api/Functions", new { id = 7, name = "Read" });
        }

        public void Dispose() => standIn.Dispose();

        private IdentityClientSecretFunctionListViewModel Screen(ScriptedIdentityDialog dialog)
        {
            var configuration = standIn.Configuration;
            var http = new HttpClient();
            var mapper = IdentitySetup.Mapper();
            return new IdentityClientSecretFunctionListViewModel(configuration, new EventAggregator(),
                new ClientSecretFunctionService(new ClientSecretFunctionRepository(http, configuration), mapper),
                new ClientSecretService(new ClientSecretRepository(http, configuration), mapper),
                new FunctionService(new FunctionRepository(http, configuration)), dialog);
        }

        [Fact]
        public async Task Only_a_client_secret_filter_loads_its_functions_named_from_the_lookups()
        {
            // Two links to secret 3: one to the seeded function 7 and one to function 8, which no
            // lookup holds.
            standIn.Seed("/identity/api/ClientSecretFunctions", new { id = 1, clientSecretId = 3, functionId = 7 }, new { id = 2, clientSecretId = 3, functionId = 8 });
            var screen = Screen(new ScriptedIdentityDialog());

            await screen.LoadData();
            Assert.Empty(screen.ClientSecretFunctions);

            // LoadData fills nothing until a ClientSecret filter is set, as the empty assert above
            // shows. The filter value is the client secret id as a string.
            screen.Filters = new Dictionary<string, List<string>> { ["ClientSecret"] = new List<string> { "3" } };
            await screen.LoadData();

            // Link 1 points at secret 3 and function 7, both in the lookups, so it gets both
            // names. Link 2 points at function 8, which is not seeded, so its FunctionName stays
            // null while its secret name still resolves.
            Assert.Equal(new[] { ("App", "Read"), ("App", (string)null) }, screen.ClientSecretFunctions.Select(x => (x.ClientSecretName, x.FunctionName)));
            // Rows that come from a load start Unchanged, so a save right after loading has
            // nothing to send.
            Assert.All(screen.ClientSecretFunctions, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
        }

        [Fact]
        public async Task A_link_added_through_the_dialog_is_posted_and_replaced_by_the_services_copy()
        {
            // The dialog sets the new link to secret 3 and function 7 and returns OK by default,
            // so the screen keeps the row.
            var dialog = new ScriptedIdentityDialog { Edit = x => { var f = (ClientSecretFunction)x; f.ClientSecretId = 3; f.FunctionId = 7; } };
            var screen = Screen(dialog);
            await screen.LoadData();

            screen.HandleNewEvent();
            var added = Assert.Single(screen.ClientSecretFunctions);
            // Before saving, the new row is marked Added and already shows the names taken from
            // the lookups.
            Assert.Equal((ObjectState.Added, "App", "Read"), (added.ObjectState, added.ClientSecretName, added.FunctionName));

            Assert.True(await screen.SaveData());

            // Only the added row is posted, and it carries the two ids the dialog chose.
            var stored = Assert.Single(standIn.Stored("/identity/api/ClientSecretFunctions"));
            Assert.Equal(("3", "7"), (stored["ClientSecretId"].ToString(), stored["FunctionId"].ToString()));
            var saved = Assert.Single(screen.ClientSecretFunctions);
            // After SaveData the row on screen is the service's copy: it has id 1, which the
            // service gave the posted link, and it is back to Unchanged.
            Assert.Equal(("1", ObjectState.Unchanged, "App", "Read"), (saved.Id.ToString(), saved.ObjectState, saved.ClientSecretName, saved.FunctionName));
            Assert.Equal("1", stored["Id"].ToString());
        }
    }
}
