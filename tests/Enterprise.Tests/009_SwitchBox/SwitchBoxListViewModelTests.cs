/*
 * Tests the switch box list screen, the extension editors and the SwitchBoxService they save
 * through. Loading goes through SwitchBoxListReply, an HttpMessageHandler that records each
 * request and returns a fixed list. Saves go to a StandIn whose stored JSON the tests inspect.
 * ConfirmingSwitchBoxDialog and CountingDialogHandler take the dialog roles. The first accepts
 * whatever box it is shown. The second collects the ErrorDTO list from one ShowErrors overload and
 * throws from all the others.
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
using Enterprise.Tests.ServicesStandIn;
using Microsoft.Extensions.Configuration;
using SwitchBox.Configurations;
using SwitchBox.Interfaces;
using SwitchBox.Presentation;
using SwitchBox.Services;
using SwitchBox.ViewModels;
using WPFDialogs.DialogResults;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.SwitchBoxes
{
    /// <summary>
    /// The switch box list reads with a body-less POST (".../v2/SwitchBoxes/?company=7"), which the
    /// stand-in only acknowledges, so the load keeps a fixed reply; it checks the mapping and the
    /// state reset under it.
    /// </summary>
    internal class SwitchBoxListReply : HttpMessageHandler
    {
        /// <summary>
        /// Each entry is the method followed by the path and query, such as "POST
        /// /communicator/api/CommunicatorDataService/v2/SwitchBoxes/?company=7". A test can
        /// therefore check the exact request the load made.
        /// </summary>
        public List<string> Requests { get; } = new List<string>();

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Requests.Add(request.Method + " " + request.RequestUri.PathAndQuery);
            // Two boxes for company 7, with extensions 3901 and 3907. Only the first has a leg, so
            // a test can check that nested extensions are mapped too.
            const string body = "{\"Data\":[" +
                "{\"Id\":1,\"Company\":7,\"Extension\":3901,\"Name\":\"Front\",\"SwitchBoxExtensions\":[{\"Id\":10,\"SwitchBoxID\":1,\"Number\":1,\"GoToExtension\":\"200\"}]}," +
                "{\"Id\":2,\"Company\":7,\"Extension\":3907,\"Name\":\"Night\",\"SwitchBoxExtensions\":[]}]}";
            return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body, Encoding.UTF8, "application/json") });
        }
    }

    internal class ConfirmingSwitchBoxDialog : ISwitchBoxDialog
    {
        public List<SwitchBoxModel> Shown { get; } = new List<SwitchBoxModel>();

        /// <summary>
        /// Records the box and answers OK with the same object, so the caller goes on as if the
        /// user confirmed it unchanged.
        /// </summary>
        public DialogResult<SwitchBoxModel> ShowSwitchBoxDetailDialog(SwitchBoxModel value, string title, bool changeActive)
        {
            Shown.Add(value);
            return new DialogResult<SwitchBoxModel>(System.Windows.Forms.DialogResult.OK, value);
        }
    }

    public class SwitchBoxListViewModelTests : IDisposable
    {
        private readonly StandIn standIn = new StandIn();

        public void Dispose() => standIn.Dispose();

        private static SwitchBoxService Service(HttpClient http, IConfiguration configuration)
        {
            var mapper = new MapperConfiguration(c => c.AddProfile<SwitchBoxMappingConfiguration>()).CreateMapper();
            // The client uses the HttpClient it is given. Passing one built on SwitchBoxListReply
            // routes its calls there instead of to the StandIn.
            return new SwitchBoxService(mapper, new ApiClients.SwitchBoxAPI.SwitchBoxClient(http, null, configuration));
        }

        /// <summary>
        /// CompanyId 7 matches the company in the fixed reply and in the query the load sends.
        /// </summary>
        private SwitchBoxListViewModel Screen(HttpClient http, ISwitchBoxDialog dialog = null) =>
            new SwitchBoxListViewModel(standIn.Configuration, new EventAggregator(), dialog ?? new ConfirmingSwitchBoxDialog(), Service(http, standIn.Configuration), null) { CompanyId = 7 };

        [Fact]
        public async Task LoadData_ShowsTheCompanysBoxesAsUnchangedRows()
        {
            var reply = new SwitchBoxListReply();
            var screen = Screen(new HttpClient(reply));

            await screen.LoadData();

            // Single shows the load made exactly one request.
            Assert.Equal("POST /communicator/api/CommunicatorDataService/v2/SwitchBoxes/?company=7", Assert.Single(reply.Requests));
            // Extensions are strings in the model, though the reply holds them as numbers.
            Assert.Equal(new[] { "3901", "3907" }, screen.SwitchBoxes.Select(x => x.Extension));
            Assert.Single(screen.SwitchBoxes[0].SwitchBoxExtensions);
            // Freshly mapped rows must leave no unsaved changes.
            Assert.False(screen.HasUnSavedChanges);
        }

        // The screen's SaveData can't run under Mono (its error branch needs WPF's MessageBox), so
        // the new box is saved through the service the screen saves with.
        [Fact]
        public async Task A_new_box_gets_the_next_extension_and_the_save_reaches_the_service()
        {
            var dialog = new ConfirmingSwitchBoxDialog();
            var screen = Screen(new HttpClient(), dialog);
            // The rows are set directly without a load, so the next extension is worked out from
            // these two.
            screen.SwitchBoxes = new ObservableCollection<SwitchBoxModel>
            {
                new SwitchBoxModel { Company = 7, Extension = "3901", ObjectState = ObjectState.Unchanged },
                new SwitchBoxModel { Company = 7, Extension = "3907", ObjectState = ObjectState.Unchanged },
            };

            // The new box is shown to the dialog and, after OK, appended as the last row.
            screen.HandleNewEvent();
            var added = Assert.Single(dialog.Shown);
            Assert.Same(added, screen.SwitchBoxes.Last());
            Assert.True(screen.HasUnSavedChanges);
            added.Name = "Lunch";

            Assert.True(await Service(new HttpClient(), standIn.Configuration).Save(added));

            var stored = Assert.Single(standIn.Stored("/communicator/api/CommunicatorDataService/v1/SwitchBox"));
            // The expected 3908 is one above the highest extension, 3907, not the first free
            // number after 3901. The StandIn holds Extension as a JSON number, read here as
            // decimal.
            Assert.Equal(("Lunch", 7, 3908m), ((string)stored["Name"], (int)stored["Company"], (decimal)stored["Extension"]));
        }

        [Fact]
        public async Task Ok_refuses_duplicate_leg_numbers_with_the_codes_message()
        {
            var errors = new CountingDialogHandler();
            var box = new SwitchBoxModel { Company = 7, Extension = "3901" };
            box.SwitchBoxExtensions.Add(new SwitchBoxExtensionModel { Number = 1 });
            // Two legs share number 1, and the second one is the active leg.
            box.SwitchBoxExtensions.Add(new SwitchBoxExtensionModel { Number = 1, IsActiveLeg = true });
            // Only the dialog handler and the service are real here; the other constructor
            // arguments are null.
            var editor = new SwitchBoxExtensionsViewModel(null, null, null, null, errors, Service(new HttpClient(), standIn.Configuration)) { SelectedSwitchBox = box, CanChangeLeg = true };

            await editor.Ok();

            // The expected text ends with a space after the duplicated number 1.
            Assert.Equal("You cannot have duplicated numbers. Duplicated numbers: 1 ", Assert.Single(errors.Shown).Message);
        }

        [Fact]
        public async Task A_changed_box_with_no_active_leg_is_saved_from_the_pbx_editor()
        {
            var box = new SwitchBoxModel { Company = 7, Extension = "3901", Name = "Lunch" };
            box.SwitchBoxExtensions.Add(new SwitchBoxExtensionModel { Number = 1, GoToExtension = "200" });
            var editor = new SwitchBoxExtensionsPBXViewModel(null, null, null, Service(new HttpClient(), standIn.Configuration), new CountingDialogHandler()) { SelectedSwitchBox = box };

            // True means the save went through. The box lands on the same v1 path the new box was
            // saved to.
            Assert.True(await editor.SaveData());

            var stored = Assert.Single(standIn.Stored("/communicator/api/CommunicatorDataService/v1/SwitchBox"));
            Assert.Equal("Lunch", (string)stored["Name"]);
        }
    }

    internal class CountingDialogHandler : WPFDialogs.Interfaces.IDialogHandler
    {
        /// <summary>
        /// Holds only errors passed as an ErrorDTO list. Every other dialog method throws, so a
        /// test fails if the code under test reaches one.
        /// </summary>
        public List<ErrorDTO> Shown { get; } = new List<ErrorDTO>();

        public DialogResult<WPFDialogs.DialogResults.ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            // Records the individual errors rather than the message argument, so tests check each
            // ErrorDTO's own Message.
            Shown.AddRange(errors);
            return null;
        }

        public DialogResult<WPFDialogs.DialogResults.HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, WPFDialogs.Images.DialogImage icon = default) => throw new NotSupportedException();
        public DialogResult<WPFDialogs.DialogResults.HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, WPFDialogs.Images.DialogImage icon = default) => throw new NotSupportedException();
        public DialogResult<WPFDialogs.DialogResults.HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, WPFDialogs.Images.DialogImage icon = default) => throw new NotSupportedException();
        public DialogResult<WPFDialogs.DialogResults.HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<WPFDialogs.DialogResults.HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<WPFDialogs.DialogResults.HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<WPFDialogs.DialogResults.ErrorsResult> ShowErrors(Dictionary<string, List<WPFDialogs.Presentation.Error>> errors, string title = null) => throw new NotSupportedException();
        public DialogResult<WPFDialogs.DialogResults.ErrorsResult> ShowErrors(string message, WPFDialogs.Presentation.Error error, string title = null) => throw new NotSupportedException();
        public DialogResult<WPFDialogs.DialogResults.ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null) => throw new NotSupportedException();
    }
}
