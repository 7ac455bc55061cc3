using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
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
    /// <summary>Answers each request by its path (query left off) and keeps every request it saw.</summary>
    internal class CommunicatorGateway : HttpMessageHandler
    {
        private readonly Dictionary<string, string> bodies = new Dictionary<string, string>();

        public List<string> Requests { get; } = new List<string>();

        public CommunicatorGateway On(string path, string body)
        {
            bodies[path] = body;
            return this;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            string sent = request.Content == null ? "" : " " + await request.Content.ReadAsStringAsync();
            lock (Requests)
            {
                Requests.Add(request.Method + " " + Uri.UnescapeDataString(request.RequestUri.PathAndQuery) + sent);
            }
            string body = bodies.TryGetValue(request.RequestUri.AbsolutePath, out var b) ? b : "{\"Data\":null}";
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body, Encoding.UTF8, "application/json") };
        }
    }

    internal class ConfirmingSwitchBoxDialog : ISwitchBoxDialog
    {
        public List<SwitchBoxModel> Shown { get; } = new List<SwitchBoxModel>();

        public DialogResult<SwitchBoxModel> ShowSwitchBoxDetailDialog(SwitchBoxModel value, string title, bool changeActive)
        {
            Shown.Add(value);
            return new DialogResult<SwitchBoxModel>(System.Windows.Forms.DialogResult.OK, value);
        }
    }

    public class SwitchBoxListViewModelTests
    {
        private const string ListPath = "/api/CommunicatorDataService/v2/SwitchBoxes/";

        private const string TwoBoxes = "{\"Data\":[" +
            "{\"Id\":1,\"Company\":7,\"Extension\":3901,\"Name\":\"Front\",\"SwitchBoxExtensions\":[{\"Id\":10,\"SwitchBoxID\":1,\"Number\":1,\"GoToExtension\":\"200\"},{\"Id\":11,\"SwitchBoxID\":1,\"Number\":2,\"GoToExtension\":\"201\"}]}," +
            "{\"Id\":2,\"Company\":7,\"Extension\":3907,\"Name\":\"Night\",\"SwitchBoxExtensions\":[]}]}";

        private static (SwitchBoxListViewModel screen, SwitchBoxService service) Screen(CommunicatorGateway gateway, ConfirmingSwitchBoxDialog dialog = null)
        {
            IConfiguration configuration = new ConfigurationBuilder()
                .AddInMemoryCollection(new Dictionary<string, string> { ["CommunicatorUrl"] = "http://localhost:5099" })
                .Build();
            var mapper = new MapperConfiguration(c => c.AddProfile<SwitchBoxMappingConfiguration>()).CreateMapper();
            var service = new SwitchBoxService(mapper, new ApiClients.SwitchBoxAPI.SwitchBoxClient(new HttpClient(gateway), null, configuration));
            var screen = new SwitchBoxListViewModel(configuration, new EventAggregator(), dialog ?? new ConfirmingSwitchBoxDialog(), service, null) { CompanyId = 7 };
            return (screen, service);
        }

        [Fact]
        public async Task LoadData_ShowsTheCompanysBoxesAsUnchangedRows()
        {
            var gateway = new CommunicatorGateway().On(ListPath, TwoBoxes);
            var (screen, _) = Screen(gateway);

            await screen.LoadData();

            Assert.Contains("POST " + ListPath + "?company=7", gateway.Requests);
            Assert.Equal(new[] { "3901", "3907" }, screen.SwitchBoxes.Select(x => x.Extension));
            Assert.Equal(2, screen.SwitchBoxes[0].SwitchBoxExtensions.Count);
            Assert.False(screen.HasUnSavedChanges);
            Assert.False(screen.ShowBusyIndicator);
        }

        [Fact]
        public async Task HandleNewEvent_ProposesTheNextExtensionAndAddsTheConfirmedBox()
        {
            var dialog = new ConfirmingSwitchBoxDialog();
            var (screen, _) = Screen(new CommunicatorGateway().On(ListPath, TwoBoxes), dialog);
            await screen.LoadData();

            screen.HandleNewEvent();

            var added = Assert.Single(dialog.Shown);
            Assert.Equal("3908", added.Extension);
            Assert.Equal(7, added.Company);
            Assert.Same(added, screen.SwitchBoxes.Last());
            Assert.True(screen.HasUnSavedChanges);
        }

        [Fact]
        public async Task ExtensionsOk_RefusesDuplicateNumbersAndSendsTheMovedLeg()
        {
            var gateway = new CommunicatorGateway();
            var errors = new CountingDialogHandler();
            var (_, service) = Screen(gateway);
            var box = new SwitchBoxModel { Company = 7, Extension = "3901" };
            box.SwitchBoxExtensions.Add(new SwitchBoxExtensionModel { Number = 1 });
            box.SwitchBoxExtensions.Add(new SwitchBoxExtensionModel { Number = 1, IsActiveLeg = true });
            var editor = new SwitchBoxExtensionsViewModel(null, null, null, null, errors, service) { SelectedSwitchBox = box, CanChangeLeg = true };

            await editor.Ok();
            Assert.Equal(1, errors.Shown);
            Assert.Empty(gateway.Requests);

            box.SwitchBoxExtensions[1].Number = 2;
            await editor.Ok();
            Assert.Equal(1, errors.Shown);
            Assert.Equal("POST /api/AsteriskService/v2/SwitchBox/Extension=3901&State=2 {\"Company\":7}", Assert.Single(gateway.Requests));
        }
    }

    internal class CountingDialogHandler : WPFDialogs.Interfaces.IDialogHandler
    {
        public int Shown { get; private set; }

        public DialogResult<WPFDialogs.DialogResults.ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            Shown++;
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
