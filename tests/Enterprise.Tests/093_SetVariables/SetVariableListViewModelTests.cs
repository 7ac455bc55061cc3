using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Authentication;
using Autofac;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using Enterprise.Tests.Whitelabels;
using Microsoft.Extensions.Configuration;
using SetVariables;
using SetVariables.Configurations;
using SetVariables.Interfaces;
using SetVariables.ViewModels;
using SetVariables.ViewModels.Dialogs;
using WpfControls.Layout;
using WPFDialogs.Interfaces;
using ApiClients.SetVariableServiceAPI;
using Xunit;
using FormsResult = System.Windows.Forms.DialogResult;

namespace Enterprise.Tests.SetVariables
{
    public class SetVariableListViewModelTests : IDisposable
    {
        private readonly StandIn standIn = new StandIn();
        private readonly ShownErrors errors = new ShownErrors();
        private readonly EditDialog dialog = new EditDialog();

        public SetVariableListViewModelTests()
        {
            // Rows 1 and 2 belong to company 3, the one the screen loads. Row 3 belongs to company
            // 4 and must stay out of the list and out of any delete.
            standIn.Seed(SetVariableSetup.Path, SetVariableSetup.Row(3, 1, 200, "Night"), SetVariableSetup.Row(3, 2, 201, "Day"), SetVariableSetup.Row(4, 3, 300, "Other"));
        }

        public void Dispose() => standIn.Dispose();

        private async Task<SetVariableListViewModel> Loaded()
        {
            var screen = SetVariableSetup.List(standIn, errors, dialog);
            await screen.LoadData();
            return screen;
        }

        /// <summary>Someone else removes the row at the service, so it refuses what follows for it.</summary>
        private Task RemovedElsewhere(int id) => new HttpClient().DeleteAsync(standIn.Host.BaseAddress + SetVariableSetup.Path + "/3/" + id);

        /// <summary>A property of the row of that name as the stand-in keeps it (null without such a row).</summary>
        private string Stored(string property, string name)
        {
            string Get(System.Text.Json.Nodes.JsonObject row, string key) =>
                row.FirstOrDefault(p => string.Equals(p.Key, key, StringComparison.OrdinalIgnoreCase)).Value?.ToString();
            // SingleOrDefault gives null once no row of that name remains, which the delete test
            // relies on; two rows with the same name would throw.
            return standIn.Stored(SetVariableSetup.Path).Where(x => Get(x, "Name") == name).Select(x => Get(x, property)).SingleOrDefault();
        }

        [Fact]
        public async Task Loading_lists_the_companys_variables_unchanged()
        {
            var screen = await Loaded();

            // Only company 3's two rows load, with their extensions as decimals.
            Assert.Equal(new[] { (1, "Night", 200m), (2, "Day", 201m) }, screen.SetVariables.Select(x => (x.Id, x.Name, x.Extension)));
            Assert.All(screen.SetVariables, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
        }

        [Fact]
        public async Task Saving_updates_edited_rows_creates_new_ones_and_reloads()
        {
            var screen = await Loaded();
            // Night is edited in place. The scripted dialog names the new row Holiday, and with
            // the dialog's default answer the row is kept.
            screen.SetVariables[0].Value = "on";
            dialog.Edit = x => x.Name = "Holiday";
            screen.HandleNewEvent();

            Assert.True(await screen.SaveData());

            Assert.Equal("on", Stored("Value", "Night"));
            Assert.Equal("3", Stored("CompanyId", "Holiday"));
            Assert.Equal(new[] { "Night", "Day", "Holiday" }, screen.SetVariables.Select(x => x.Name));
            Assert.All(screen.SetVariables, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
        }

        [Fact]
        public async Task A_refused_save_shows_the_errors_by_name_and_keeps_the_edits()
        {
            var screen = await Loaded();
            // Row 2 is gone at the service, so the update for Day is refused.
            await RemovedElsewhere(2);
            screen.SetVariables[1].Value = "off";

            // SaveData still returns true; the refusal shows only through the errors handler.
            Assert.True(await screen.SaveData());

            var shown = Assert.Single(errors.Shown);
            // The 404 is filed under the row's name, and Day stays Modified, so the edit is not
            // lost.
            Assert.Equal("404", Assert.Single(shown["Day"]).Code);
            Assert.Equal(ObjectState.Modified, screen.SetVariables[1].ObjectState);
        }

        [Fact]
        public async Task A_new_row_takes_the_next_extension_but_skips_3000_and_a_cancel_adds_nothing()
        {
            // An extra company 3 row at 2999 is seeded before loading and becomes the highest
            // extension.
            standIn.Seed(SetVariableSetup.Path, SetVariableSetup.Row(3, 5, 2999, "Top"));
            var screen = await Loaded();

            // A cancelled dialog adds nothing, so the list keeps its three loaded rows.
            dialog.Answer = FormsResult.Cancel;
            screen.HandleNewEvent();
            Assert.Equal(3, screen.SetVariables.Count);

            dialog.Answer = FormsResult.OK;
            screen.HandleNewEvent();
            var added = screen.SetVariables.Last();
            Assert.Equal((29100m, 3, ObjectState.Added), (added.Extension, added.CompanyId, added.ObjectState));
        }

        [Fact]
        public async Task Cancelling_the_edit_dialog_restores_the_row()
        {
            var screen = await Loaded();
            var row = screen.SetVariables[0];
            dialog.Answer = FormsResult.Cancel;
            // The scripted edit renames the row, but the answer is Cancel, so the screen must put
            // Night back and leave the row Unchanged.
            dialog.Edit = x => x.Name = "Changed";

            screen.RowDoubleClick(row);

            Assert.Equal(("Night", ObjectState.Unchanged), (row.Name, row.ObjectState));
        }

        [Fact]
        public async Task A_detail_change_writes_the_named_property_and_marks_the_row()
        {
            var screen = await Loaded();

            // Id 2 selects Day, and the value is trimmed before it is written.
            screen.HandleDetailChanged(2, "GoToExtension", " 400 ");

            var row = screen.SetVariables[1];
            Assert.Equal(("400", ObjectState.Modified), (row.GoToExtension, row.ObjectState));
        }

        [Fact]
        public async Task A_detail_change_on_a_new_row_keeps_it_new()
        {
            var screen = await Loaded();
            screen.HandleNewEvent();

            // The new row is reached with id 0 and stays Added instead of turning Modified.
            screen.HandleDetailChanged(0, "Value", "on");

            var row = screen.SetVariables.Last();
            Assert.Equal(("on", ObjectState.Added), (row.Value, row.ObjectState));
        }

        [Fact]
        public async Task Deleted_rows_leave_the_list_and_are_not_sent_again()
        {
            var screen = await Loaded();
            screen.SetVariables[0].ObjectState = ObjectState.Deleted;

            await screen.DeleteRows();
            await screen.DeleteRows();

            Assert.Equal(new[] { "Day" }, screen.SetVariables.Select(x => x.Name));
            Assert.Empty(errors.Shown);
        }

        [Fact]
        public async Task Deleting_sends_the_marked_rows_and_reports_refusals()
        {
            var screen = await Loaded();
            await RemovedElsewhere(2);
            screen.SetVariables[0].ObjectState = ObjectState.Deleted;
            screen.SetVariables[1].ObjectState = ObjectState.Deleted;

            // Night is removed at the service, Day's refused delete is reported under its name,
            // and company 4's Other row keeps its value.
            await screen.DeleteRows();

            Assert.Null(Stored("Value", "Night"));
            Assert.Equal("v3", Stored("Value", "Other"));
            Assert.Equal("404", Assert.Single(Assert.Single(errors.Shown)["Day"]).Code);
        }

        [Fact]
        public async Task The_details_pane_picks_the_selected_variable_from_the_list()
        {
            var screen = await Loaded();
            // The pane takes its row from the list screen it is given, and id 2 selects Day.
            var details = new SetVariableDetailsViewModel(null, null) { ListViewModel = screen, SelectedSetVariableId = 2 };

            await details.LoadSeletedSetVariable();

            // The pane gets the list's own row instance, not an equal copy.
            Assert.Same(screen.SetVariables[1], details.SelectedSetVariable);
        }

        [Fact]
        public async Task History_is_shown_for_the_first_selected_variable()
        {
            var screen = await Loaded();
            // Selection order puts Day first, so history is requested for id 2 and not for the
            // first row in the list.
            screen.SelectedSetVariables = new() { screen.SetVariables[1], screen.SetVariables[0] };

            screen.ShowHistory();

            // The recorded request holds company 3, the row id and the history table name.
            Assert.Equal((3, 2, "SetVariableHistory"), Assert.Single(dialog.HistoryShown));
        }

        [Fact]
        public void The_module_registers_the_screens_and_the_mapping_profile_is_complete()
        {
            var builder = new ContainerBuilder();
            // RegisterIoC adds the module's screens and dialog; resolving them below fails if any
            // of their dependencies is left unregistered.
            new SetVariableConfiguration().RegisterIoC(builder);
            // What the shell and the other modules register.
            builder.RegisterInstance(new SetvariableAPIClient(new HttpClient(), standIn.Configuration)).As<ISetVariableAPIClient>();
            builder.RegisterInstance(errors).As<IDialogHandler>();
            builder.RegisterInstance(new NoWindows()).As<IWindowManager>();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
            builder.RegisterInstance(new ConfigurationBuilder().Build()).As<IConfiguration>();
            builder.RegisterInstance(new TokenManager(null, new Token(), null, null, new ConfigurationBuilder().Build())).As<ITokenManager>();
            builder.RegisterInstance(SetVariableSetup.Mapper());

            // The using declaration disposes the container, and anything it owns, when the test
            // ends.
            using var container = builder.Build();

            Assert.NotNull(container.Resolve<SetVariableListViewModel>());
            Assert.NotNull(container.Resolve<SetVariableDetailsViewModel>());
            Assert.IsType<SetVariableDialogHandler>(container.Resolve<ISetVariableDialog>());
            // AssertConfigurationIsValid throws if any destination member in the profile's maps is
            // left unmapped.
            SetVariableSetup.Mapper().ConfigurationProvider.AssertConfigurationIsValid();
        }

        [Fact]
        public void The_history_dialog_is_given_the_configuration()
        {
            var shown = new List<object>();
            var builder = new ContainerBuilder();
            new SetVariableConfiguration().RegisterIoC(builder);
            builder.RegisterInstance(new SetvariableAPIClient(new HttpClient(), standIn.Configuration)).As<ISetVariableAPIClient>();
            // WLWindow hands each view model it is asked to show to shown.Add, so the test can
            // inspect it.
            builder.RegisterInstance(new WLWindow(shown.Add)).As<IWindowManager>();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
            builder.RegisterInstance(standIn.Configuration).As<IConfiguration>();
            builder.RegisterInstance(new TokenManager(null, new Token(), null, null, new ConfigurationBuilder().Build())).As<ITokenManager>();
            builder.RegisterInstance(SetVariableSetup.Mapper());
            using var container = builder.Build();

            container.Resolve<ISetVariableDialog>().ShowSetVariableHistory(3, 2, "SetVariableHistory");

            Assert.Same(standIn.Configuration, Assert.IsType<SetVariableHistoryViewModel>(Assert.Single(shown)).Configuration);
        }
    }
}
