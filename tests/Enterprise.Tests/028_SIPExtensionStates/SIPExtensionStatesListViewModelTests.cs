/*
 * Tests how SIPExtensionStatesListViewModel loads, saves and edits rows, using the real service
 * against a StandIn. The StandIn is seeded with states for operators 3 and 4. Its configuration
 * selects operator 3, so only that operator's rows should appear and new rows should get its ID.
 * Dialogs are ScriptedDialog instances. Saved data is read back as JSON from the StandIn, keeping
 * only operator 3's items.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using SIPExtensionStates.Presentation;
using SIPExtensionStates.ViewModels;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.SipStates
{
    public class SIPExtensionStatesListViewModelTests : IDisposable
    {
        private readonly StandIn standIn = StatesSetup.StandIn();

        public SIPExtensionStatesListViewModelTests()
        {
            // Kept with their operator in the body, as the screen's create posts them.
            standIn.Seed(StatesSetup.Path,
                new { id = 1, wlOperatorId = 3, description = "Aktiv" },
                new { id = 2, wlOperatorId = 3, description = "Lukket", noInvoice = true },
                new { id = 5, wlOperatorId = 4, description = "Other operator" });
        }

        public void Dispose() => standIn.Dispose();

        /// <summary>A stored property's JSON text, whatever the casing it was sent with.</summary>
        private static string Value(JsonObject item, string name) =>
            item.First(x => string.Equals(x.Key, name, StringComparison.OrdinalIgnoreCase)).Value.ToJsonString();

        /// <remarks>The part's own dialogs set WPF window styles when shown, which Mono lacks, so
        /// the screen gets a scripted dialog here.</remarks>
        private SIPExtensionStatesListViewModel Screen(ScriptedDialog dialog = null)
        {
            // Unless a test gives its own dialog, the screen gets one with no script, which must
            // then never be shown.
            return new SIPExtensionStatesListViewModel(standIn.Configuration, new EventAggregator(),
                StatesSetup.Service(standIn), null, dialog ?? new ScriptedDialog(null));
        }

        [Fact]
        public async Task Loading_lists_the_operators_states_as_unchanged()
        {
            var screen = Screen();

            await screen.LoadData();

            // Operator 4's row is left out, leaving two rows; RowCountText gives that count as
            // text.
            Assert.Equal(new[] { "Aktiv", "Lukket" }, screen.SIPExtensionStates.Select(x => x.Description));
            Assert.All(screen.SIPExtensionStates, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
            Assert.True(screen.SIPExtensionStates[1].NoInvoice);
            Assert.Equal("2", screen.RowCountText);
        }

        [Fact]
        public async Task Saving_sends_new_changed_and_deleted_rows_and_keeps_the_servers_copies()
        {
            var screen = Screen();
            await screen.LoadData();
            // The description is changed without touching the state. Expecting "Aktiv 2" to be
            // stored means this edit alone must mark the row for saving.
            screen.SIPExtensionStates[0].Description = "Aktiv 2";
            // One row is marked Deleted and a new one is added as Added, so all three kinds of
            // change are saved together.
            screen.SIPExtensionStates[1].ObjectState = ObjectState.Deleted;
            screen.SIPExtensionStates.Add(new SIPExtensionState { WLOperatorId = 3, Description = "Ny", ObjectState = ObjectState.Added });

            Assert.True(await screen.SaveData());

            // Operator 3's stored items are mapped from description, with its JSON quotes trimmed,
            // to id. ToDictionary throws if two descriptions repeat.
            var stored = standIn.Stored(StatesSetup.Path).Where(x => Value(x, "wlOperatorId") == "3")
                .ToDictionary(x => Value(x, "description").Trim('"'), x => int.Parse(Value(x, "id")));
            Assert.Equal(new[] { "Aktiv 2", "Ny" }, stored.Keys.OrderBy(x => x));
            Assert.Equal(new[] { "Aktiv 2", "Ny" }, screen.SIPExtensionStates.Select(x => x.Description).OrderBy(x => x));
            // The new row must take the id the server assigned to it.
            Assert.Equal(stored["Ny"], screen.SIPExtensionStates.Single(x => x.Description == "Ny").Id);
            Assert.All(screen.SIPExtensionStates, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
            Assert.False(screen.ShowBusyIndicator);
        }

        [Fact]
        public async Task Saving_without_changes_returns_false()
        {
            var screen = Screen();
            await screen.LoadData();

            // Nothing has changed since loading, so SaveData is expected to return false.
            Assert.False(await screen.SaveData());
        }

        [Fact]
        public void A_cancelled_edit_puts_the_row_back_as_it_was()
        {
            var row = new SIPExtensionState { Id = 4, Description = "Aktiv" };
            // The state is set after construction so the row starts as Unchanged.
            row.ObjectState = ObjectState.Unchanged;
            var screen = Screen(new ScriptedDialog(value =>
            {
                // The script edits the row and then cancels, so the screen must restore the
                // description and the state.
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
            var screen = Screen(new ScriptedDialog(value => System.Windows.Forms.DialogResult.OK));

            // No LoadData runs, so the confirmed row is expected to be the only one. It should
            // carry operator 3 from configuration, ForceWLInvoice false and the state Added.
            screen.HandleNewEvent();

            var added = Assert.Single(screen.SIPExtensionStates);
            Assert.Equal(3, added.WLOperatorId);
            Assert.Equal(false, added.ForceWLInvoice);
            Assert.Equal(ObjectState.Added, added.ObjectState);
        }
    }
}
