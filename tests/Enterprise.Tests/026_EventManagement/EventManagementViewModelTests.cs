/*
 * Tests how EventManagementViewModel loads, saves and edits mobile event types. By default it uses
 * the real EventTypeService over HTTP against a StandIn; RefusingService is used where a save must
 * be refused with errors. FakeDialog replaces both the event type dialog and the error dialog: it
 * applies Edit to the row, returns Answer, and records the errors shown. Tests seed the route a
 * call will hit, then read back what it holds with Stored and StoredName. Each row carries an
 * ObjectState. Saving is expected to send every row according to that state and leave the saved
 * rows Unchanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using EventManagement;
using EventManagement.Configurations;
using EventManagement.Presentations;
using EventManagement.Services;
using EventManagement.ViewModels;
using Enterprise.Tests.ServicesStandIn;
using Microsoft.Extensions.Configuration;
using WPFDialogs.DialogResults;
using WpfControls.Layout;
using Xunit;
using Error = WPFDialogs.Presentation.Error;
using FormsResult = System.Windows.Forms.DialogResult;

namespace Enterprise.Tests.EventManagement
{
    public class EventManagementViewModelTests : IDisposable
    {
        private const string Routes = "/mobiles/api/MobileEvents/";
        private readonly StandIn standIn = new StandIn();

        public void Dispose() => standIn.Dispose();

        /// <summary>
        /// An update or create the service refuses with its errors: the stand-in answers a refused
        /// update with a 404, which the service class throws on, not with the 400 and errors it reads.
        /// </summary>
        private class RefusingService : IEventTypeService
        {
            /// <summary>
            /// Only create and update are used by the refusing tests. The other members throw, so
            /// any unexpected call fails the test.
            /// </summary>
            public Task<ResponseDTO<List<MobileEventTypes>>> GetEventTypes() => throw new NotSupportedException();
            /// <summary>
            /// Create answers just like update, so a refused new row gets the same error as a
            /// refused change.
            /// </summary>
            public Task<ResponseDTO<MobileEventTypes>> CreateEventType(MobileEventTypes e) => UpdateEventType(e);
            public Task<ResponseDTO> DeleteEventType(int id) => throw new NotSupportedException();

            /// <summary>
            /// Every row gets a response built from one error whose message is Name taken.
            /// </summary>
            public Task<ResponseDTO<MobileEventTypes>> UpdateEventType(MobileEventTypes e) =>
                Task.FromResult(new ResponseDTO<MobileEventTypes>(new List<ErrorDTO> { new ErrorDTO(7, "Name taken") }));
        }

        /// <summary>
        /// Plays the user: Edit changes the value in the event type dialog, which then answers
        /// with Answer; errors shown are kept.
        /// </summary>
        private class FakeDialog : IEventManagementDialog
        {
            public FormsResult Answer = FormsResult.OK;
            public System.Action<MobileEventTypes> Edit = e => { };
            /// <summary>
            /// Stays null until the ErrorDTO-dictionary overload of ShowErrors is called; the other
            /// overloads record nothing and return null.
            /// </summary>
            public Dictionary<string, List<ErrorDTO>> ShownErrors;

            public DialogResult<MobileEventTypes> ShowEventType(MobileEventTypes selectedValue, ObservableCollection<MobileEventTypes> allEventTypes, string title, Telerik.Windows.Controls.Theme theme)
            {
                // Edit changes the passed row in place before the answer is returned. Tests can
                // then check whether Cancel puts the values back.
                Edit(selectedValue);
                return new DialogResult<MobileEventTypes>(Answer, selectedValue);
            }

            public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null)
            {
                ShownErrors = errors;
                return new DialogResult<ErrorsResult>(FormsResult.OK, new ErrorsResult());
            }

            public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<Error>> errors, string title = null) => null;
            public DialogResult<ErrorsResult> ShowErrors(string message, Error error, string title = null) => null;
            public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null) => null;
        }

        private EventManagementViewModel ViewModel(IEventManagementDialog dialog, IEventTypeService service = null)
        {
            // The real service needs a mapper built from the module's
            // EventManagementMappingConfiguration profile.
            var mapper = new MapperConfiguration(c => c.AddProfile<EventManagementMappingConfiguration>()).CreateMapper();
            // With no service given, the real EventTypeService reads its address from the
            // StandIn's configuration, so calls go over HTTP.
            return new EventManagementViewModel(standIn.Configuration, new EventAggregator(), service ?? new EventTypeService(new HttpClient(), standIn.Configuration, mapper), dialog);
        }

        private static async Task Until(Func<bool> done)
        {
            // Polls every 10 ms, at most 200 times. Unlike the message templates helper,
            // exceptions from the condition are not caught here.
            for (var i = 0; i < 200 && !done(); i++) await Task.Delay(10);
            Assert.True(done());
        }

        /// <summary>
        /// Reads the id from its JSON text. An item without an id fails here.
        /// </summary>
        private static int Id(System.Text.Json.Nodes.JsonObject item) => int.Parse(item["id"].ToJsonString());

        /// <summary>
        /// Returns the stored item's name for this id on the route, or null when no item has that
        /// id. SingleOrDefault throws if two items share the id.
        /// </summary>
        private string StoredName(string route, int id) =>
            (string)standIn.Stored(Routes + route).SingleOrDefault(x => Id(x) == id)?["name"];

        private static MobileEventTypes Row(int id, string name, ObjectState state)
        {
            var row = new MobileEventTypes { Id = id, Name = name };
            row.ObjectState = state;
            return row;
        }

        [Fact]
        public async Task LoadData_ShowsTheServicesEventTypesAsUnchanged()
        {
            // The name, the function ID and the flag are checked below to have been carried onto
            // the loaded row.
            standIn.Seed(Routes + "GetEventTypes", new { id = 4, name = "Suspend", functionId = 10155, visibilityInEventPlanner = true });
            var vm = ViewModel(new FakeDialog());

            await vm.LoadData();

            var row = Assert.Single(vm.EventTypes);
            Assert.Equal("Suspend", row.Name);
            Assert.Equal(10155, row.FunctionId);
            Assert.True(row.VisibilityInEventPlanner);
            // Loaded rows are expected to start Unchanged, and the busy indicator is expected to
            // be off once LoadData has completed.
            Assert.Equal(ObjectState.Unchanged, row.ObjectState);
            Assert.False(vm.ShowBusyIndicator);
        }

        [Fact]
        public async Task SaveData_SendsEachChangedRowByItsStateAndKeepsTheServersCopies()
        {
            // The stand-in keeps each of the service's verb routes as its own collection.
            standIn.Seed(Routes + "UpdateEventType", new { id = 2, name = "Before" });
            // Row 3 is seeded on the delete route, so an empty route afterwards shows that the
            // delete reached the StandIn.
            standIn.Seed(Routes + "DeleteEventType", new { id = 3, name = "Gone" });
            var vm = ViewModel(new FakeDialog());
            vm.EventTypes = new ObservableCollection<MobileEventTypes>
            {
                Row(1, "Keep", ObjectState.Unchanged),
                Row(2, "Edited", ObjectState.Modified),
                Row(3, "Gone", ObjectState.Deleted),
                Row(0, "New", ObjectState.Added),
            };

            Assert.True(await vm.SaveData());

            Assert.Equal("Edited", StoredName("UpdateEventType", 2));
            Assert.Empty(standIn.Stored(Routes + "DeleteEventType"));
            var created = Assert.Single(standIn.Stored(Routes + "CreateEventType"));
            Assert.Equal("New", (string)created["name"]);
            // Row 3 leaves the list, the new row takes the ID the server gave it, and the order
            // stays the same: 1, 2, then the created ID.
            Assert.Equal(new[] { 1, 2, Id(created) }, vm.EventTypes.Select(e => e.Id));
            Assert.All(vm.EventTypes, e => Assert.Equal(ObjectState.Unchanged, e.ObjectState));
            // A second save, with every row now Unchanged, returns false.
            Assert.False(await vm.SaveData());
        }

        [Fact]
        public async Task SaveData_KeepsAFailedRowForTheNextSaveAndShowsItsErrors()
        {
            var dialog = new FakeDialog();
            var vm = ViewModel(dialog, new RefusingService());
            var failing = Row(2, "Taken", ObjectState.Modified);
            vm.EventTypes = new ObservableCollection<MobileEventTypes> { failing };

            Assert.False(await vm.SaveData());

            // The refused row stays in the list and stays Modified, so a later save sends it
            // again.
            Assert.Same(failing, Assert.Single(vm.EventTypes));
            Assert.Equal(ObjectState.Modified, failing.ObjectState);
            // The shown errors are keyed by name, " - " and ID, which gives "Taken - 2" here.
            Assert.Equal("Name taken", Assert.Single(dialog.ShownErrors["Taken - 2"]).Message);
        }

        [Fact]
        public async Task SaveData_ShowsTheErrorsOfTwoRefusedNewRowsWithTheSameName()
        {
            var dialog = new FakeDialog();
            var vm = ViewModel(dialog, new RefusingService());
            // Both rows have the same name and ID 0, so name and ID alone do not tell them apart.
            vm.EventTypes = new ObservableCollection<MobileEventTypes> { Row(0, "Roaming", ObjectState.Added), Row(0, "Roaming", ObjectState.Added) };

            Assert.False(await vm.SaveData());

            Assert.Equal(2, vm.EventTypes.Count);
            // Both refused rows are still expected among the shown errors, each with its single
            // error.
            Assert.Equal(2, dialog.ShownErrors.Count);
            Assert.All(dialog.ShownErrors.Values, errors => Assert.Equal("Name taken", Assert.Single(errors).Message));
        }

        [Fact]
        public async Task RowDoubleClick_CancelPutsBackTheValuesAndTheState()
        {
            standIn.Seed(Routes + "UpdateEventType", new { id = 5, name = "Original" });
            // Edit changes two fields and the dialog answers Cancel. The fields and the state must
            // return to their earlier values.
            var dialog = new FakeDialog { Answer = FormsResult.Cancel, Edit = e => { e.Name = "Changed"; e.RatingSensitiveLock = true; } };
            var vm = ViewModel(dialog);
            var row = Row(5, "Original", ObjectState.Unchanged);
            vm.EventTypes = new ObservableCollection<MobileEventTypes> { row };

            vm.RowDoubleClick(row);
            // The pause gives any save started in the background time to arrive before the stored
            // name is checked.
            await Task.Delay(100);

            Assert.Equal("Original", row.Name);
            Assert.False(row.RatingSensitiveLock);
            Assert.Equal(ObjectState.Unchanged, row.ObjectState);
            Assert.Equal("Original", StoredName("UpdateEventType", 5));
        }

        [Fact]
        public async Task RowDoubleClick_OkSavesTheEditedRow()
        {
            standIn.Seed(Routes + "UpdateEventType", new { id = 5, name = "Original" });
            var dialog = new FakeDialog { Edit = e => e.Name = "Renamed" };
            var vm = ViewModel(dialog);
            var row = Row(5, "Original", ObjectState.Unchanged);
            vm.EventTypes = new ObservableCollection<MobileEventTypes> { row };

            vm.RowDoubleClick(row);

            // The update runs in the background, so the test waits for the stored name and for the
            // busy indicator to clear.
            await Until(() => StoredName("UpdateEventType", 5) == "Renamed" && !vm.ShowBusyIndicator);
            Assert.Equal("Renamed", Assert.Single(vm.EventTypes).Name);
        }

        [Fact]
        public async Task HandleNewEvent_AddsAndCreatesUnlessTheDialogIsCancelled()
        {
            var dialog = new FakeDialog { Answer = FormsResult.Cancel, Edit = e => e.Name = "Roaming" };
            var vm = ViewModel(dialog);

            vm.HandleNewEvent();
            // After Cancel, the new row is expected not to be added at all.
            Assert.Empty(vm.EventTypes);

            dialog.Answer = FormsResult.OK;
            vm.HandleNewEvent();

            // The wait lasts until the added row has a non-zero ID. That ID can only come from the
            // create answer.
            await Until(() => vm.EventTypes.Count == 1 && vm.EventTypes[0].Id != 0);
            var created = Assert.Single(standIn.Stored(Routes + "CreateEventType"));
            Assert.Equal("Roaming", (string)created["name"]);
            Assert.Equal(Id(created), vm.EventTypes[0].Id);
        }
    }
}
