using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using Telerik.Windows.Controls;
using UserSettingsWPF.Configurations;
using UserSettingsWPF.Interfaces;
using UserSettingsWPF.Presentations;
using UserSettingsWPF.ViewModels;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.UserSettings
{
    /// <summary>
    /// Tests the setting key, group and group link screens of the user settings part against a
    /// StandIn, and also the module's IoC registration. Each test makes its own UserSettingsSetup
    /// with using and seeds rows at the Keys, Groups or Links paths. It then builds a list view
    /// model with a RecordingDialogHandler and, where a dialog is reached, an EditDialog that
    /// answers OK or Cancel. The checks cover the rows' names and ObjectState after LoadData,
    /// SaveData or a row event, and what the StandIn stored.
    /// </summary>
    public class UserSettingsScreenTests
    {
        /// <summary>The edit dialog: applies an edit to the row and answers with the given result.</summary>
        private class EditDialog : IUserSettingDialogHandler
        {
            /// <summary>
            /// The result every dialog call returns; it is fixed for the instance.
            /// </summary>
            private readonly System.Windows.Forms.DialogResult answer;
            public EditDialog(System.Windows.Forms.DialogResult answer) { this.answer = answer; }

            /// <summary>
            /// Renames the row to "Edited" before answering, so a Cancel answer shows whether the
            /// screen puts the old name back.
            /// </summary>
            public DialogResult<SettingKey> ShowEditSettingKey(SettingKey value, string title, Theme theme)
            {
                value.Name = "Edited";
                return new DialogResult<SettingKey>(answer, value);
            }
            /// <summary>
            /// Group edits throw, because no test opens this dialog.
            /// </summary>
            public DialogResult<UserSettingGroup> ShowEditUserSettingGroup(UserSettingGroup value, string title, Theme theme) => throw new System.NotSupportedException();
            /// <summary>
            /// Returns the link untouched with the fixed answer; the group and setting key lists it
            /// receives may be empty.
            /// </summary>
            public DialogResult<UserSettingGroupLink> ShowEditUserSettingGroupLink(UserSettingGroupLink value, List<UserSettingGroup> groups, List<SettingKey> settingKeys, string title, Theme theme) => new DialogResult<UserSettingGroupLink>(answer, value);
        }

        [Fact]
        public async Task Setting_keys_load_unchanged_and_an_edit_is_saved()
        {
            using var setup = new UserSettingsSetup();
            // Two keys, loaded in the order seeded.
            setup.StandIn.Seed(UserSettingsSetup.Keys, new { id = 1, name = "Ring" }, new { id = 2, name = "Volume" });
            var screen = new SettingKeyListViewModel(setup.Configuration, new EventAggregator(),
                setup.SettingKeys(), new RecordingDialogHandler(), new EditDialog(System.Windows.Forms.DialogResult.OK));

            await screen.LoadData();
            Assert.Equal(new[] { "Ring", "Volume" }, screen.SettingKeys.Select(x => x.Name));
            Assert.All(screen.SettingKeys, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));

            // The rename makes SaveData send key 2. Afterwards the stored key 2 has the new name
            // and the row is Unchanged again.
            screen.SettingKeys[1].Name = "Loudness";
            Assert.True(await screen.SaveData());

            Assert.Equal("Loudness", setup.StandIn.Stored(UserSettingsSetup.Keys).Single(x => x["id"].ToString() == "2")["name"].ToString());
            Assert.Equal(ObjectState.Unchanged, screen.SettingKeys.Single(x => x.Id == 2).ObjectState);
        }

        [Fact]
        public void Cancelling_the_edit_dialog_restores_the_row_and_its_state()
        {
            using var setup = new UserSettingsSetup();
            var screen = new SettingKeyListViewModel(setup.Configuration, new EventAggregator(),
                setup.SettingKeys(), new RecordingDialogHandler(), new EditDialog(System.Windows.Forms.DialogResult.Cancel));
            var row = new SettingKey { Id = 3, Name = "Ring" };
            // Set explicitly so the test can check the state comes back to Unchanged after the
            // cancelled rename; the row is handed straight to RowDoubleClick.
            row.ObjectState = ObjectState.Unchanged;

            screen.RowDoubleClick(row);

            Assert.Equal("Ring", row.Name);
            Assert.Equal(ObjectState.Unchanged, row.ObjectState);
        }

        [Fact]
        public async Task Saving_groups_creates_deletes_and_reports_failed_rows()
        {
            using var setup = new UserSettingsSetup();
            // Only group 5 is seeded. Saving must add "New", delete 5 and fail on 16, which the
            // store does not have, so SaveData returns false.
            setup.StandIn.Seed(UserSettingsSetup.Groups, new { id = 5, name = "Phone" });
            var dialogs = new RecordingDialogHandler();
            var screen = new UserSettingGroupListViewModel(setup.Configuration, new EventAggregator(), setup.GroupService(), dialogs, null);
            var created = new UserSettingGroup { Name = "New", ObjectState = ObjectState.Added };
            var deleted = new UserSettingGroup { Id = 5, Name = "Phone", ObjectState = ObjectState.Deleted };
            // Not kept by the service: its update is refused.
            var changed = new UserSettingGroup { Id = 16, Name = "Mail", ObjectState = ObjectState.Modified };
            screen.UserSettingGroups.Add(created);
            screen.UserSettingGroups.Add(deleted);
            screen.UserSettingGroups.Add(changed);

            Assert.False(await screen.SaveData());

            // Group 5 is gone and only the added group remains, under an id the store assigned.
            var stored = Assert.Single(setup.StandIn.Stored(UserSettingsSetup.Groups));
            Assert.Equal("New", stored["name"].ToString());
            int id = int.Parse(stored["id"].ToString());
            // Afterwards the screen lists failed row 16 first, then the created row under its
            // stored id; deleted row 5 is no longer listed.
            Assert.Equal(new[] { 16, id }, screen.UserSettingGroups.Select(x => x.Id));
            Assert.Equal(ObjectState.Unchanged, screen.UserSettingGroups.Single(x => x.Id == id).ObjectState);
            Assert.Equal(ObjectState.Modified, changed.ObjectState);
            // One error dialog in the dictionary form, keyed "name - id": "Mail - 16" with a
            // single error.
            var errors = Assert.IsType<Dictionary<string, List<ErrorDTO>>>(Assert.Single(dialogs.Shown));
            Assert.Single(errors["Mail - 16"]);
        }

        [Fact]
        public async Task Group_links_load_with_the_group_and_setting_names()
        {
            using var setup = new UserSettingsSetup();
            setup.StandIn.Seed(UserSettingsSetup.Keys, new { id = 1, name = "Ring" }, new { id = 2, name = "Volume" });
            setup.StandIn.Seed(UserSettingsSetup.Groups, new { id = 5, name = "Phone" }, new { id = 6, name = "Mail" });
            // Link 1 points at group 6 and key 1. Link 2 points at group 5 and key 7, which is not
            // seeded, so its SettingName loads as null.
            setup.StandIn.Seed(UserSettingsSetup.Links, new { id = 1, groupId = 6, settingId = 1 }, new { id = 2, groupId = 5, settingId = 7 });
            var screen = new UserSettingGroupLinkListViewModel(setup.Configuration, new EventAggregator(),
                setup.LinkService(), new RecordingDialogHandler(), null, setup.SettingKeys(), setup.GroupService());

            await screen.LoadData();

            // GroupName comes from the group id: 6 is Mail and 5 is Phone.
            Assert.Equal(new[] { "Mail", "Phone" }, screen.UserSettingGroupLinks.Select(x => x.GroupName));
            Assert.Equal(new[] { "Ring", null }, screen.UserSettingGroupLinks.Select(x => x.SettingName));
            Assert.All(screen.UserSettingGroupLinks, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
        }

        [Fact]
        public void A_new_group_link_can_be_made_before_any_group_or_setting_key_exists()
        {
            using var setup = new UserSettingsSetup();
            // Nothing is seeded and LoadData is not called, so the group and key lists passed to
            // the dialog may be empty; the OK answer still adds the link.
            var screen = new UserSettingGroupLinkListViewModel(setup.Configuration, new EventAggregator(),
                setup.LinkService(), new RecordingDialogHandler(), new EditDialog(System.Windows.Forms.DialogResult.OK), setup.SettingKeys(), setup.GroupService());

            screen.HandleNewEvent();

            Assert.Equal(ObjectState.Added, Assert.Single(screen.UserSettingGroupLinks).ObjectState);
        }

        [Fact]
        public void The_module_registers_every_screen_with_what_it_needs()
        {
            // Registers only the outside pieces the module expects, and RegisterIoC adds the
            // part's own types. Autofac's Resolve throws if any constructor dependency is missing.
            var builder = new ContainerBuilder();
            builder.RegisterInstance(new ConfigurationBuilder().Build()).As<IConfiguration>();
            builder.RegisterInstance(new EventAggregator()).As<IEventAggregator>();
            builder.RegisterInstance(new WindowManager()).As<IWindowManager>();
            builder.RegisterInstance(new RecordingDialogHandler()).As<IDialogHandler>();
            // Registered as HttpClient itself, the type the repositories take.
            builder.RegisterInstance(new HttpClient());
            builder.RegisterInstance(UserSettingsSetup.Mapper());
            new UserSettingConfiguration().RegisterIoC(builder);

            using var container = builder.Build();
            Assert.NotNull(container.Resolve<SettingKeyListViewModel>());
            Assert.NotNull(container.Resolve<UserSettingGroupListViewModel>());
            Assert.NotNull(container.Resolve<UserSettingGroupLinkListViewModel>());
            Assert.NotNull(container.Resolve<SettingKeyDetailViewModel>());
            Assert.NotNull(container.Resolve<UserSettingGroupDetailViewModel>());
            Assert.NotNull(container.Resolve<UserSettingGroupLinkDetailViewModel>());
        }
    }
}
