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
    public class UserSettingsScreenTests
    {
        private const string Keys = "{\"success\":true,\"data\":[{\"id\":1,\"name\":\"Ring\"},{\"id\":2,\"name\":\"Volume\"}]}";
        private const string Groups = "{\"success\":true,\"data\":[{\"id\":5,\"name\":\"Phone\",\"description\":\"Phone settings\"},{\"id\":6,\"name\":\"Mail\"}]}";

        /// <summary>The edit dialog: applies an edit to the row and answers with the given result.</summary>
        private class EditDialog : IUserSettingDialogHandler
        {
            private readonly System.Windows.Forms.DialogResult answer;
            public EditDialog(System.Windows.Forms.DialogResult answer) { this.answer = answer; }

            public DialogResult<SettingKey> ShowEditSettingKey(SettingKey value, string title, Theme theme)
            {
                value.Name = "Edited";
                return new DialogResult<SettingKey>(answer, value);
            }
            public DialogResult<UserSettingGroup> ShowEditUserSettingGroup(UserSettingGroup value, string title, Theme theme) => throw new System.NotSupportedException();
            public DialogResult<UserSettingGroupLink> ShowEditUserSettingGroupLink(UserSettingGroupLink value, List<UserSettingGroup> groups, List<SettingKey> settingKeys, string title, Theme theme) => throw new System.NotSupportedException();
        }

        [Fact]
        public async Task Setting_keys_load_unchanged_and_an_edit_is_saved_with_put()
        {
            var service = new UserSettingsServiceHandler(new Dictionary<string, string>
            {
                ["GET /v1/UserSettings"] = Keys,
                ["PUT /v1/UserSettings"] = "{\"success\":true,\"data\":{\"id\":2,\"name\":\"Loudness\"}}",
            });
            var screen = new SettingKeyListViewModel(UserSettingsSetup.Configuration(), new EventAggregator(),
                UserSettingsSetup.SettingKeys(service), new RecordingDialogHandler(), new EditDialog(System.Windows.Forms.DialogResult.OK));

            await screen.LoadData();
            Assert.Equal(new[] { "Ring", "Volume" }, screen.SettingKeys.Select(x => x.Name));
            Assert.All(screen.SettingKeys, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));

            screen.SettingKeys[1].Name = "Loudness";
            Assert.True(await screen.SaveData());

            var put = service.Requests.Last();
            Assert.Equal(HttpMethod.Put, put.Method);
            Assert.Contains("\"name\":\"Loudness\"", put.Body);
            Assert.Equal(ObjectState.Unchanged, screen.SettingKeys.Single(x => x.Id == 2).ObjectState);
        }

        [Fact]
        public void Cancelling_the_edit_dialog_restores_the_row_and_its_state()
        {
            var screen = new SettingKeyListViewModel(UserSettingsSetup.Configuration(), new EventAggregator(),
                UserSettingsSetup.SettingKeys(new UserSettingsServiceHandler(new())), new RecordingDialogHandler(), new EditDialog(System.Windows.Forms.DialogResult.Cancel));
            var row = new SettingKey { Id = 3, Name = "Ring" };
            row.ObjectState = ObjectState.Unchanged;

            screen.RowDoubleClick(row);

            Assert.Equal("Ring", row.Name);
            Assert.Equal(ObjectState.Unchanged, row.ObjectState);
        }

        [Fact]
        public async Task Saving_groups_creates_deletes_and_reports_failed_rows()
        {
            var service = new UserSettingsServiceHandler(new Dictionary<string, string>
            {
                ["POST /v1/UserSettingGroups"] = "{\"success\":true,\"data\":{\"id\":9,\"name\":\"New\"}}",
                ["DELETE /v1/UserSettingGroups/5"] = "{\"success\":true}",
                ["PUT /v1/UserSettingGroups"] = "{\"success\":false,\"errors\":[{\"errorCode\":15,\"message\":\"not found\"}]}",
            });
            var dialogs = new RecordingDialogHandler();
            var screen = new UserSettingGroupListViewModel(UserSettingsSetup.Configuration(), new EventAggregator(),
                UserSettingsSetup.Groups(service), dialogs, null);
            var created = new UserSettingGroup { Name = "New", ObjectState = ObjectState.New };
            var deleted = new UserSettingGroup { Id = 5, Name = "Phone", ObjectState = ObjectState.Deleted };
            var changed = new UserSettingGroup { Id = 6, Name = "Mail", ObjectState = ObjectState.Modified };
            screen.UserSettingGroups.Add(created);
            screen.UserSettingGroups.Add(deleted);
            screen.UserSettingGroups.Add(changed);

            Assert.False(await screen.SaveData());

            Assert.Equal(new[] { 6, 9 }, screen.UserSettingGroups.Select(x => x.Id));
            Assert.Equal(ObjectState.Unchanged, screen.UserSettingGroups.Single(x => x.Id == 9).ObjectState);
            Assert.Equal(ObjectState.Modified, changed.ObjectState);
            var errors = Assert.IsType<Dictionary<string, List<ErrorDTO>>>(Assert.Single(dialogs.Shown));
            Assert.Equal(15, Assert.Single(errors["Mail - 6"]).ErrorCode);
        }

        [Fact]
        public async Task Group_links_load_with_the_group_and_setting_names()
        {
            var service = new UserSettingsServiceHandler(new Dictionary<string, string>
            {
                ["GET /v1/UserSettingGroupLinks"] = "{\"success\":true,\"data\":[{\"id\":1,\"groupId\":6,\"settingId\":1},{\"id\":2,\"groupId\":5,\"settingId\":7}]}",
                ["GET /v1/UserSettingGroups"] = Groups,
                ["GET /v1/UserSettings"] = Keys,
            });
            var screen = new UserSettingGroupLinkListViewModel(UserSettingsSetup.Configuration(), new EventAggregator(),
                UserSettingsSetup.Links(service), new RecordingDialogHandler(), null, UserSettingsSetup.SettingKeys(service), UserSettingsSetup.Groups(service));

            await screen.LoadData();

            Assert.Equal(new[] { "Mail", "Phone" }, screen.UserSettingGroupLinks.Select(x => x.GroupName));
            Assert.Equal(new[] { "Ring", null }, screen.UserSettingGroupLinks.Select(x => x.SettingName));
            Assert.All(screen.UserSettingGroupLinks, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
        }

        [Fact]
        public void The_module_registers_every_screen_with_what_it_needs()
        {
            var builder = new ContainerBuilder();
            builder.RegisterInstance(UserSettingsSetup.Configuration()).As<IConfiguration>();
            builder.RegisterInstance(new EventAggregator()).As<IEventAggregator>();
            builder.RegisterInstance(new WindowManager()).As<IWindowManager>();
            builder.RegisterInstance(new RecordingDialogHandler()).As<IDialogHandler>();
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
