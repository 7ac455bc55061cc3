using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WhitelabelsWPF.Presentations;
using WpfControls.Layout;
using WPFDialogs.DialogResults;
using Xunit;
using FormsResult = System.Windows.Forms.DialogResult;

namespace Enterprise.Tests.Whitelabels
{
    public class WLWebsiteConfigValueListViewModelTests
    {
        [Fact]
        public async Task Load_lists_the_values_of_the_filtered_website_unchanged_and_named()
        {
            var screen = WLSetup.List(WLSetup.Loaded(), new WLErrorRecorder());

            await screen.LoadData();

            Assert.Equal(new[] { "ButtonColor", "Title" }, screen.ConfigValues.Select(x => x.Name));
            Assert.All(screen.ConfigValues, x => Assert.Equal("shop", x.WLWebsiteConfigName));
            Assert.All(screen.ConfigValues, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
        }

        [Fact]
        public async Task A_failed_website_list_shows_the_error_code_by_name_and_loads_no_values()
        {
            var gateway = new WLGateway().Reply("GET /Whitelabels/v1/WebsiteConfigs/9", "{\"success\":false,\"errors\":[{\"errorCode\":3,\"message\":\"none\"}]}");
            var dialogs = new WLErrorRecorder();
            var screen = WLSetup.List(gateway, dialogs);

            await screen.LoadData();

            Assert.Equal("WL_WEBSITECONFIG_NOTFOUND", dialogs.Shown.Single().Single());
            Assert.Equal(new[] { "GET /Whitelabels/v1/WebsiteConfigs/9" }, gateway.Calls);
        }

        [Fact]
        public async Task Save_sends_edited_deleted_and_new_rows_and_keeps_what_the_server_returns()
        {
            var gateway = WLSetup.Loaded()
                .Reply("PUT /Whitelabels/v1/WebsiteConfigValues/9", "{\"success\":true,\"data\":{\"id\":1,\"wlWebsiteConfigId\":3,\"name\":\"ButtonColor\",\"value\":\"0xFF111111\"}}")
                .Reply("POST /Whitelabels/v1/WebsiteConfigValues/9", "{\"success\":true,\"data\":{\"id\":7,\"wlWebsiteConfigId\":3,\"name\":\"Logo\",\"value\":\"x\"}}");
            var wlDialogs = new WLDialogs();
            var screen = WLSetup.List(gateway, new WLErrorRecorder(), wlDialogs);
            await screen.LoadData();
            wlDialogs.Edit = v => { v.Name = "Logo"; v.Value = "x"; return new DialogResult<WLWebsiteConfigValue>(FormsResult.OK, v); };

            screen.ConfigValues[0].Value = "0xFF111111";
            screen.ConfigValues[1].ObjectState = ObjectState.Deleted;
            screen.HandleNewEvent();
            gateway.Calls.Clear();

            Assert.True(await screen.SaveData());

            Assert.Equal(new[] { "PUT /Whitelabels/v1/WebsiteConfigValues/9", "DELETE /Whitelabels/v1/WebsiteConfigValues/9/3/2", "POST /Whitelabels/v1/WebsiteConfigValues/9" }, gateway.Calls);
            Assert.Equal(new[] { 1, 7 }, screen.ConfigValues.Select(x => x.Id));
            Assert.All(screen.ConfigValues, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
            Assert.Equal("shop", screen.ConfigValues[1].WLWebsiteConfigName);
            Assert.False(await screen.SaveData());
        }

        [Fact]
        public async Task A_rejected_row_stays_changed_and_its_errors_are_shown_under_its_name()
        {
            var gateway = WLSetup.Loaded().Reply("PUT /Whitelabels/v1/WebsiteConfigValues/9", "{\"success\":false,\"errors\":[{\"errorCode\":9,\"message\":\"no name\"}]}");
            var dialogs = new WLErrorRecorder();
            var screen = WLSetup.List(gateway, dialogs);
            await screen.LoadData();

            screen.ConfigValues[1].Value = "Other";

            Assert.False(await screen.SaveData());
            Assert.Equal("Title", dialogs.Shown.Single().Single());
            Assert.Equal(ObjectState.Modified, screen.ConfigValues[1].ObjectState);
        }

        [Fact]
        public async Task A_cancelled_edit_puts_the_row_back_as_it_was()
        {
            var wlDialogs = new WLDialogs { Edit = v => { v.Value = "changed"; return new DialogResult<WLWebsiteConfigValue>(FormsResult.Cancel, v); } };
            var screen = WLSetup.List(WLSetup.Loaded(), new WLErrorRecorder(), wlDialogs);
            await screen.LoadData();
            var row = screen.ConfigValues[1];

            screen.RowDoubleClick(row);

            Assert.Equal("Shop", row.Value);
            Assert.Equal(ObjectState.Unchanged, row.ObjectState);
        }

        [Fact]
        public async Task Duplicating_to_another_operator_creates_each_value_there_without_reloading()
        {
            var gateway = WLSetup.Loaded().Reply("GET /Whitelabels/v1/WLOperators/", "{\"success\":true,\"data\":[{\"id\":9,\"name\":\"Us\"},{\"id\":5,\"name\":\"Them\"}]}");
            var wlDialogs = new WLDialogs { Duplicate = values => new DialogResult<KeyValuePair<int, List<WLWebsiteConfigValue>>>(FormsResult.OK, new KeyValuePair<int, List<WLWebsiteConfigValue>>(5, values)) };
            var screen = WLSetup.List(gateway, new WLErrorRecorder(), wlDialogs);
            await screen.LoadData();
            screen.SelectedConfigValues = screen.ConfigValues.ToList();
            gateway.Calls.Clear();

            screen.DuplicateRows();
            await WLSetup.Until(() => !screen.ShowBusyIndicator && gateway.Calls.Count >= 3);
            await Task.Delay(50);

            Assert.Equal(new[] { "GET /Whitelabels/v1/WLOperators/", "POST /Whitelabels/v1/WebsiteConfigValues/5", "POST /Whitelabels/v1/WebsiteConfigValues/5" }, gateway.Calls);
            Assert.Equal(2, screen.WLOperators.Count);
        }
    }
}
