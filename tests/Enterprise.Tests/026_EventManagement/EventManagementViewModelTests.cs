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
using Microsoft.Extensions.Configuration;
using WPFDialogs.DialogResults;
using WpfControls.Layout;
using Xunit;
using Error = WPFDialogs.Presentation.Error;
using FormsResult = System.Windows.Forms.DialogResult;

namespace Enterprise.Tests.EventManagement
{
    public class EventManagementViewModelTests
    {
        /// <summary>
        /// Answers every request with one body and keeps the last request's method and address.
        /// </summary>
        private class ServiceHandler : HttpMessageHandler
        {
            private readonly string body;
            public ServiceHandler(string body) { this.body = body; }
            public HttpRequestMessage Request { get; private set; }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Request = request;
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body, Encoding.UTF8, "application/json") });
            }
        }

        /// <summary>
        /// Keeps event types in memory and records the calls; ids listed in Failing answer with an
        /// error.
        /// </summary>
        private class FakeService : IEventTypeService
        {
            public List<string> Calls = new List<string>();
            public HashSet<int> Failing = new HashSet<int>();
            private int nextId = 100;

            public Task<ResponseDTO<List<MobileEventTypes>>> GetEventTypes() =>
                Task.FromResult(new ResponseDTO<List<MobileEventTypes>>(new List<MobileEventTypes>()));

            public Task<ResponseDTO<MobileEventTypes>> CreateEventType(MobileEventTypes e)
            {
                Calls.Add("create " + e.Name);
                return Task.FromResult(new ResponseDTO<MobileEventTypes>(new MobileEventTypes { Id = nextId++, Name = e.Name }));
            }

            public Task<ResponseDTO<MobileEventTypes>> UpdateEventType(MobileEventTypes e)
            {
                Calls.Add("update " + e.Id);
                if (Failing.Contains(e.Id))
                    return Task.FromResult(new ResponseDTO<MobileEventTypes>(new List<ErrorDTO> { new ErrorDTO(7, "Name taken") }));
                return Task.FromResult(new ResponseDTO<MobileEventTypes>(new MobileEventTypes { Id = e.Id, Name = e.Name }));
            }

            public Task<ResponseDTO> DeleteEventType(int id)
            {
                Calls.Add("delete " + id);
                return Task.FromResult(new ResponseDTO(true));
            }
        }

        /// <summary>
        /// Plays the user: Edit changes the value in the event type dialog, which then answers
        /// with Answer; errors shown are kept.
        /// </summary>
        private class FakeDialog : IEventManagementDialog
        {
            public FormsResult Answer = FormsResult.OK;
            public System.Action<MobileEventTypes> Edit = e => { };
            public Dictionary<string, List<ErrorDTO>> ShownErrors;

            public DialogResult<MobileEventTypes> ShowEventType(MobileEventTypes selectedValue, ObservableCollection<MobileEventTypes> allEventTypes, string title, Telerik.Windows.Controls.Theme theme)
            {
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

        private static IConfiguration Configuration() => new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string> { { "MobileUrl", "http://localhost:5000/" } })
            .Build();

        private static EventManagementViewModel ViewModel(IEventTypeService service, IEventManagementDialog dialog) =>
            new EventManagementViewModel(Configuration(), new EventAggregator(), service, dialog);

        private static MobileEventTypes Row(int id, string name, ObjectState state)
        {
            var row = new MobileEventTypes { Id = id, Name = name };
            row.ObjectState = state;
            return row;
        }

        [Fact]
        public async Task LoadData_ShowsTheServicesEventTypesAsUnchanged()
        {
            var handler = new ServiceHandler("{\"success\":true,\"data\":[{\"id\":4,\"name\":\"Suspend\",\"functionId\":10155,\"visibilityInEventPlanner\":true}]}");
            var mapper = new MapperConfiguration(c => c.AddProfile<EventManagementMappingConfiguration>()).CreateMapper();
            var service = new EventTypeService(new HttpClient(handler), Configuration(), mapper);
            var vm = ViewModel(service, new FakeDialog());

            await vm.LoadData();

            Assert.Equal("http://localhost:5000/MobileEvents/GetEventTypes", handler.Request.RequestUri.ToString());
            var row = Assert.Single(vm.EventTypes);
            Assert.Equal("Suspend", row.Name);
            Assert.Equal(10155, row.FunctionId);
            Assert.True(row.VisibilityInEventPlanner);
            Assert.Equal(ObjectState.Unchanged, row.ObjectState);
            Assert.False(vm.ShowBusyIndicator);
        }

        [Fact]
        public async Task SaveData_SendsEachChangedRowByItsStateAndKeepsTheServersCopies()
        {
            var service = new FakeService();
            var vm = ViewModel(service, new FakeDialog());
            vm.EventTypes = new ObservableCollection<MobileEventTypes>
            {
                Row(1, "Keep", ObjectState.Unchanged),
                Row(2, "Edited", ObjectState.Modified),
                Row(3, "Gone", ObjectState.Deleted),
                Row(0, "New", ObjectState.Added),
            };

            Assert.True(await vm.SaveData());

            Assert.Equal(new[] { "update 2", "delete 3", "create New" }, service.Calls);
            Assert.Equal(new[] { 1, 2, 100 }, vm.EventTypes.Select(e => e.Id).OrderBy(i => i));
            Assert.All(vm.EventTypes, e => Assert.Equal(ObjectState.Unchanged, e.ObjectState));
            Assert.False(await vm.SaveData());
        }

        [Fact]
        public async Task SaveData_KeepsAFailedRowForTheNextSaveAndShowsItsErrors()
        {
            var service = new FakeService { Failing = { 2 } };
            var dialog = new FakeDialog();
            var vm = ViewModel(service, dialog);
            var failing = Row(2, "Taken", ObjectState.Modified);
            vm.EventTypes = new ObservableCollection<MobileEventTypes> { failing };

            Assert.False(await vm.SaveData());

            Assert.Same(failing, Assert.Single(vm.EventTypes));
            Assert.Equal(ObjectState.Modified, failing.ObjectState);
            Assert.Equal("Name taken", Assert.Single(dialog.ShownErrors["Taken - 2"]).Message);
        }

        [Fact]
        public void RowDoubleClick_CancelPutsBackTheValuesAndTheState()
        {
            var service = new FakeService();
            var dialog = new FakeDialog { Answer = FormsResult.Cancel, Edit = e => { e.Name = "Changed"; e.RatingSensitiveLock = true; } };
            var vm = ViewModel(service, dialog);
            var row = Row(5, "Original", ObjectState.Unchanged);
            vm.EventTypes = new ObservableCollection<MobileEventTypes> { row };

            vm.RowDoubleClick(row);

            Assert.Equal("Original", row.Name);
            Assert.False(row.RatingSensitiveLock);
            Assert.Equal(ObjectState.Unchanged, row.ObjectState);
            Assert.Empty(service.Calls);
        }

        [Fact]
        public void RowDoubleClick_OkSavesTheEditedRow()
        {
            var service = new FakeService();
            var dialog = new FakeDialog { Edit = e => e.Name = "Renamed" };
            var vm = ViewModel(service, dialog);
            var row = Row(5, "Original", ObjectState.Unchanged);
            vm.EventTypes = new ObservableCollection<MobileEventTypes> { row };

            vm.RowDoubleClick(row);

            Assert.Equal(new[] { "update 5" }, service.Calls);
            Assert.Equal("Renamed", Assert.Single(vm.EventTypes).Name);
        }

        [Fact]
        public void HandleNewEvent_AddsAndCreatesUnlessTheDialogIsCancelled()
        {
            var service = new FakeService();
            var dialog = new FakeDialog { Answer = FormsResult.Cancel, Edit = e => e.Name = "Roaming" };
            var vm = ViewModel(service, dialog);

            vm.HandleNewEvent();
            Assert.Empty(vm.EventTypes);

            dialog.Answer = FormsResult.OK;
            vm.HandleNewEvent();

            Assert.Equal(new[] { "create Roaming" }, service.Calls);
            Assert.Equal(100, Assert.Single(vm.EventTypes).Id);
        }
    }
}
