using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using SIPExtensionStates.Presentation;
using SIPExtensionStates.ViewModels;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.SipStates
{
    public class SIPExtensionStatesListViewModelTests
    {
        private const string TwoStates = "{\"success\":true,\"data\":[" +
            "{\"id\":1,\"wlOperatorId\":3,\"description\":\"Aktiv\"}," +
            "{\"id\":2,\"wlOperatorId\":3,\"description\":\"Lukket\",\"noInvoice\":true}]}";

        /// <remarks>The part's own dialogs set WPF window styles when shown, which Mono lacks, so
        /// the screen gets a scripted dialog here.</remarks>
        private static SIPExtensionStatesListViewModel Screen(GatewayHandler gateway, ScriptedDialog dialog = null)
        {
            return new SIPExtensionStatesListViewModel(StatesSetup.Configuration(), new EventAggregator(),
                StatesSetup.Service(gateway), null, dialog ?? new ScriptedDialog(null));
        }

        [Fact]
        public async Task Loading_lists_the_operators_states_as_unchanged()
        {
            var gateway = new GatewayHandler().On("GET", StatesSetup.Path + "/3", TwoStates);
            var screen = Screen(gateway);

            await screen.LoadData();

            Assert.Equal("GET " + StatesSetup.Path + "/3", Assert.Single(gateway.Requests));
            Assert.Equal(new[] { "Aktiv", "Lukket" }, screen.SIPExtensionStates.Select(x => x.Description));
            Assert.All(screen.SIPExtensionStates, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
            Assert.True(screen.SIPExtensionStates[1].NoInvoice);
            Assert.Equal("2", screen.RowCountText);
        }

        [Fact]
        public async Task Saving_sends_new_changed_and_deleted_rows_and_keeps_the_servers_copies()
        {
            var gateway = new GatewayHandler().On("GET", StatesSetup.Path + "/3", TwoStates)
                .On("POST", StatesSetup.Path, "{\"success\":true,\"data\":{\"id\":9,\"wlOperatorId\":3,\"description\":\"Ny\"}}")
                .On("PUT", StatesSetup.Path, "{\"success\":true,\"data\":{\"id\":1,\"wlOperatorId\":3,\"description\":\"Aktiv 2\",\"lastEditUser\":\"srv\"}}");
            var screen = Screen(gateway);
            await screen.LoadData();
            screen.SIPExtensionStates[0].Description = "Aktiv 2";
            screen.SIPExtensionStates[1].ObjectState = ObjectState.Deleted;
            screen.SIPExtensionStates.Add(new SIPExtensionState { WLOperatorId = 3, Description = "Ny", ObjectState = ObjectState.New });

            Assert.True(await screen.SaveData());

            Assert.StartsWith("PUT " + StatesSetup.Path + " {\"Id\":1,", gateway.Requests[1]);
            Assert.Equal("DELETE " + StatesSetup.Path + "/3/2", gateway.Requests[2]);
            Assert.StartsWith("POST " + StatesSetup.Path + " {\"Id\":0,", gateway.Requests[3]);
            Assert.Equal(new[] { "Aktiv 2", "Ny" }, screen.SIPExtensionStates.Select(x => x.Description).OrderBy(x => x));
            Assert.Equal("srv", screen.SIPExtensionStates.Single(x => x.Id == 1).LastEditUser);
            Assert.All(screen.SIPExtensionStates, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
            Assert.False(screen.ShowBusyIndicator);
        }

        [Fact]
        public async Task Saving_without_changes_sends_nothing_and_returns_false()
        {
            var gateway = new GatewayHandler().On("GET", StatesSetup.Path + "/3", TwoStates);
            var screen = Screen(gateway);
            await screen.LoadData();

            Assert.False(await screen.SaveData());
            Assert.Single(gateway.Requests);
        }

        [Fact]
        public void A_cancelled_edit_puts_the_row_back_as_it_was()
        {
            var row = new SIPExtensionState { Id = 4, Description = "Aktiv" };
            row.ObjectState = ObjectState.Unchanged;
            var screen = Screen(new GatewayHandler(), new ScriptedDialog(value =>
            {
                value.Description = "Rettet";
                return System.Windows.Forms.DialogResult.Cancel;
            }));

            screen.RowDoubleClick(row);

            Assert.Equal("Aktiv", row.Description);
            Assert.Equal(ObjectState.Unchanged, row.ObjectState);
        }

        [Fact]
        public void A_confirmed_new_row_is_added_with_the_operators_defaults()
        {
            var screen = Screen(new GatewayHandler(), new ScriptedDialog(value => System.Windows.Forms.DialogResult.OK));

            screen.HandleNewEvent();

            var added = Assert.Single(screen.SIPExtensionStates);
            Assert.Equal(3, added.WLOperatorId);
            Assert.Equal(false, added.ForceWLInvoice);
            Assert.Equal(ObjectState.New, added.ObjectState);
        }
    }
}
