/*
 * Tests the website config value list screen against a seeded StandIn with operator 1, website 3
 * "shop", and the values ButtonColor and Title. Each test builds the screen through WLSetup.List,
 * already filtered to website 3, and calls LoadData before anything else. It then drives row
 * edits, saves and dialogs, and checks both the screen's rows and what the service keeps. The
 * stored state is read back through a separate repository that bypasses the recording gateway.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Enterprise.Tests.ServicesStandIn;
using WhitelabelsWPF.Presentations;
using WpfControls.Layout;
using WPFDialogs.DialogResults;
using Xunit;
using FormsResult = System.Windows.Forms.DialogResult;

namespace Enterprise.Tests.Whitelabels
{
    public class WLWebsiteConfigValueListViewModelTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test seeds and later disposes its
        /// own StandIn.
        /// </summary>
        private readonly StandIn standIn = WLSetup.Loaded();

        public void Dispose() => standIn.Dispose();

        /// <summary>Someone else removes the value at the service, so it refuses what follows for it.</summary>
        private Task RemovedElsewhere(int id) => new HttpClient().DeleteAsync(standIn.Host.BaseAddress + WLSetup.Values + "/1/3/" + id);

        [Fact]
        public async Task Load_lists_the_values_of_the_filtered_website_unchanged_and_named()
        {
            // Without a gateway argument, List builds a WLGateway with no refusals, so every call
            // reaches the StandIn.
            var screen = WLSetup.List(standIn, new WLErrorRecorder());

            await screen.LoadData();

            Assert.Equal(new[] { "ButtonColor", "Title" }, screen.ConfigValues.Select(x => x.Name));
            // Rows carry the website's subdomain as their config name, matched through
            // WLWebsiteConfigId 3.
            Assert.All(screen.ConfigValues, x => Assert.Equal("shop", x.WLWebsiteConfigName));
            // Loaded rows start Unchanged, so nothing is pending for a save until a row is edited.
            Assert.All(screen.ConfigValues, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
        }

        [Fact]
        public async Task A_failed_website_list_shows_the_error_code_by_name_and_loads_no_values()
        {
            // The key must match WLGateway's "METHOD path" form exactly. The body is a failed
            // ResponseDTO sent with HTTP 200, so the failure is known only from its content.
            var gateway = new WLGateway().Refuse("GET /office/Whitelabels/v1/WebsiteConfigs/1", "{\"success\":false,\"errors\":[{\"errorCode\":3,\"message\":\"none\"}]}");
            var dialogs = new WLErrorRecorder();
            var screen = WLSetup.List(standIn, dialogs, gateway: gateway);

            await screen.LoadData();

            // One dialog with one entry: the error code's name rather than the message "none".
            Assert.Equal("WL_WEBSITECONFIG_NOTFOUND", dialogs.Shown.Single().Single());
            // After the website list fails, the screen makes no request for values.
            Assert.Equal(new[] { "GET /office/Whitelabels/v1/WebsiteConfigs/1" }, gateway.Calls);
        }

        [Fact]
        public async Task Save_sends_edited_deleted_and_new_rows_and_keeps_what_the_server_returns()
        {
            var wlDialogs = new WLDialogs();
            var screen = WLSetup.List(standIn, new WLErrorRecorder(), wlDialogs);
            await screen.LoadData();
            // HandleNewEvent passes a new value to Edit. Filling it and answering OK makes the
            // screen add it as a new row.
            wlDialogs.Edit = v => { v.Name = "Logo"; v.Value = "x"; return new DialogResult<WLWebsiteConfigValue>(FormsResult.OK, v); };

            screen.ConfigValues[0].Value = "0xFF111111";
            // Row 1 is Title (id 11 is ButtonColor, id 12 is Title), so the save must remove it at
            // the service.
            screen.ConfigValues[1].ObjectState = ObjectState.Deleted;
            screen.HandleNewEvent();

            Assert.True(await screen.SaveData());

            // Reading through a plain repository shows the service's state: ButtonColor updated,
            // Title removed, Logo created.
            var stored = (await WLSetup.Repository(standIn).GetWLWebsiteConfigValues(1, 3)).Data;
            Assert.Equal(new[] { ("ButtonColor", "0xFF111111"), ("Logo", "x") }, stored.Select(x => (x.Name, x.Value)));
            // The screen keeps the ids the server returned. The new row takes its server id and
            // the deleted row leaves the list.
            Assert.Equal(stored.Select(x => x.Id), screen.ConfigValues.Select(x => x.Id));
            Assert.All(screen.ConfigValues, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
            Assert.Equal("shop", screen.ConfigValues[1].WLWebsiteConfigName);
            // With every row Unchanged, a second save also returns false, so false covers both
            // "nothing to send" and a refusal.
            Assert.False(await screen.SaveData());
        }

        [Fact]
        public async Task A_rejected_row_stays_changed_and_its_errors_are_shown_under_its_name()
        {
            var dialogs = new WLErrorRecorder();
            var screen = WLSetup.List(standIn, dialogs);
            await screen.LoadData();
            // Title (id 12) is deleted at the service directly, so the screen's later update of it
            // is refused.
            await RemovedElsewhere(12);

            screen.ConfigValues[1].Value = "Other";

            Assert.False(await screen.SaveData());
            // Refusals come as errors grouped under the row's name, here one group, "Title".
            Assert.Equal("Title", dialogs.Shown.Single().Single());
            // The refused row keeps its Modified state, so a later save sends it again.
            Assert.Equal(ObjectState.Modified, screen.ConfigValues[1].ObjectState);
        }

        [Fact]
        public async Task A_cancelled_edit_puts_the_row_back_as_it_was()
        {
            // The dialog alters the row it was handed before answering Cancel, so the screen must
            // undo that change itself.
            var wlDialogs = new WLDialogs { Edit = v => { v.Value = "changed"; return new DialogResult<WLWebsiteConfigValue>(FormsResult.Cancel, v); } };
            var screen = WLSetup.List(standIn, new WLErrorRecorder(), wlDialogs);
            await screen.LoadData();
            var row = screen.ConfigValues[1];

            screen.RowDoubleClick(row);

            Assert.Equal("Shop", row.Value);
            Assert.Equal(ObjectState.Unchanged, row.ObjectState);
        }

        [Fact]
        public async Task Duplicating_to_another_operator_creates_each_value_there_without_reloading()
        {
            // As the copy dialog does: new values (id 0) for the chosen website (7) of operator 5.
            var wlDialogs = new WLDialogs
            {
                Duplicate = values => new DialogResult<KeyValuePair<int, List<WLWebsiteConfigValue>>>(FormsResult.OK, new KeyValuePair<int, List<WLWebsiteConfigValue>>(5,
                    values.Select(x => new WLWebsiteConfigValue { Id = 0, WLWebsiteConfigId = 7, Name = x.Name, Value = x.Value }).ToList()))
            };
            var gateway = new WLGateway();
            var screen = WLSetup.List(standIn, new WLErrorRecorder(), wlDialogs, gateway);
            await screen.LoadData();
            // Every loaded row is selected, so both values are offered for copying.
            screen.SelectedConfigValues = screen.ConfigValues.ToList();
            // Clearing the recorded calls leaves only the calls DuplicateRows makes.
            gateway.Calls.Clear();

            // DuplicateRows is async void and returns before its requests finish.
            screen.DuplicateRows();
            // Until gives up after five seconds without failing, so a hang shows up as failed
            // asserts below.
            await WLSetup.Until(() => !screen.ShowBusyIndicator && gateway.Calls.Count >= 3);
            // The short pause gives work that follows the last recorded call time to finish.
            await Task.Delay(50);

            var copies = (await WLSetup.Repository(standIn).GetWLWebsiteConfigValues(5, 7)).Data;
            Assert.Equal(new[] { "ButtonColor", "Title" }, copies.Select(x => x.Name));
            // The originals under operator 1, website 3 are untouched.
            Assert.Equal(2, (await WLSetup.Repository(standIn).GetWLWebsiteConfigValues(1, 3)).Data.Count);
            Assert.Equal(2, screen.WLOperators.Count);
            // No values GET follows the copy, so the screen did not reload its own list.
            Assert.DoesNotContain(gateway.Calls, x => x.StartsWith("GET " + WLSetup.Values));
        }
    }
}
