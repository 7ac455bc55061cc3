using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using ApiClients.CompanyServiceAPI;
using ApiClients.NumberCentralAPI;
using ApiClients.WhitelabelAPI;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using Enterprise.Tests.ServicesStandIn;
using NumberCentral.Configuration;
using NumberCentral.Contracts.DTO;
using NumberCentral.HelperMethods;
using NumberCentral.Presentations;
using NumberCentral.Services;
using NumberCentral.ViewModels;
using NumberCentral.ViewModels.Dialogs;
using WpfControls.Layout;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;
using Xunit;

namespace Enterprise.Tests.NumberCentral
{
    public class NumberCentralTests : IDisposable
    {
        private const string Configs = "/numbercentral/api/WLConfigs";
        private readonly StandIn standIn = new StandIn();

        public void Dispose() => standIn.Dispose();

        /// <summary>
        /// Each call builds a new client and a new AutoMapper mapper from the NumberCentral
        /// profile, so nothing is shared between calls.
        /// </summary>
        private WLConfigService Service() =>
            new WLConfigService(new WLConfigClient(new HttpClient(), standIn.Configuration),
                new MapperConfiguration(c => c.AddProfile<NumberCentralMapperConfiguration>()).CreateMapper());

        private WLConfigListViewModel Screen(IDialogHandler errors) =>
            new WLConfigListViewModel(standIn.Configuration, new EventAggregator(), Service(), errors, null,
                new CompanyClient(new HttpClient(), standIn.Configuration), new WLClient(new HttpClient(), standIn.Configuration));

        // The screen's own load also reads the ERP operator list, which is bare JSON the stand-in
        // wraps, so the load is checked on the service under it.
        [Fact]
        public async Task The_configs_kept_by_the_service_are_loaded_and_mapped()
        {
            // One stored row, given with camel-case property names; the assertions check that its
            // three values arrive on the mapped row.
            standIn.Seed(Configs, new { wlOperatorId = 3, smartwatchNumbersCompany = 7, thresholdReservedSmartwatches = 5 });

            var result = await Service().GetWLConfigs();

            Assert.True(result.Success);
            var row = Assert.Single(result.Data);
            // Getting back 3, 7 and 5 on a single row shows that each JSON field maps onto its
            // WLConfig property.
            Assert.Equal((3, 7, 5), (row.WLOperatorId, row.SmartwatchNumbersCompany, row.ThresholdReservedSmartwatches));
        }

        [Fact]
        public async Task Saving_creates_updates_and_deletes_the_changed_rows()
        {
            // Operator 4 is stored with threshold 1 and will be edited to 6, operator 5 is stored
            // and will be deleted, and operator 3 does not exist yet.
            standIn.Seed(Configs, new { wlOperatorId = 4, thresholdReservedSmartwatches = 1 }, new { wlOperatorId = 5, thresholdReservedSmartwatches = 2 });
            var screen = Screen(new WLConfigErrors());
            var added = new WLConfig { WLOperatorId = 3, ThresholdReservedSmartwatches = 9 };
            added.ObjectState = ObjectState.Added;
            var edited = new WLConfig { WLOperatorId = 4, ThresholdReservedSmartwatches = 6 };
            var deleted = new WLConfig { WLOperatorId = 5 };
            deleted.ObjectState = ObjectState.Deleted;
            screen.WLConfigs = new ObservableCollection<WLConfig> { added, edited, deleted };

            // True means every create, update and delete request was accepted.
            Assert.True(await screen.SaveData());

            Assert.Equal(new[] { (3, 9), (4, 6) }, standIn.Stored(Configs).Select(x => ((int)x["wlOperatorId"], (int)x["thresholdReservedSmartwatches"])).OrderBy(x => x));
            // The deleted row also leaves the screen's list, and the rows that remain are reset to
            // Unchanged.
            Assert.Equal(new[] { 3, 4 }, screen.WLConfigs.Select(x => x.WLOperatorId).OrderBy(x => x));
            Assert.All(screen.WLConfigs, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
        }

        [Fact]
        public async Task A_refused_row_stays_pending_and_its_error_is_shown_under_its_operator()
        {
            var errors = new WLConfigErrors();
            var screen = Screen(errors);
            var gone = new WLConfig { WLOperatorId = 9 };
            gone.ObjectState = ObjectState.Deleted;
            screen.WLConfigs = new ObservableCollection<WLConfig> { gone };

            Assert.False(await screen.SaveData());

            // The refusal is reported under the operator id as text, and WLConfigErrors records
            // the dictionary keys.
            Assert.Equal("9", Assert.Single(errors.Shown));
            // After the failure the row remains in the list and is still marked Deleted.
            Assert.Equal(ObjectState.Deleted, Assert.Single(screen.WLConfigs).ObjectState);
        }

        [Fact]
        public void GetSequences_joins_consecutive_numbers_into_ranges()
        {
            var wl = new WlOperatorDTO { ID = 1 };
            // Every number shares one operator, so only the gap between 102 and 200 splits the
            // ranges.
            var numbers = new[] { 100L, 101L, 102L, 200L }.Select(m => new NumberDTO { MSISDN = m, WLUser = wl }).ToList();

            var ranges = RangesConverter.GetSequences(numbers);

            // 100, 101 and 102 join into 100-102, and the lone 200 still forms a range whose two
            // ends are equal.
            Assert.Equal(new[] { "100-102", "200-200" }, ranges.Select(r => r.Range.RangeFrom + "-" + r.Range.RangeTo));
        }

        [Fact]
        public async Task The_sales_reserve_sends_the_chosen_release_date_with_the_numbers()
        {
            // The dialog's client sends through this handler, so the test sees the body without
            // any network call.
            var server = new RefusedReserve();
            var dialog = new SalesReserveDialogViewModel(1, new NumberCentralClient(new HttpClient(server), standIn.Configuration), null, null, new WLConfigErrors())
            {
                Numbers = new List<NumberDTO> { new NumberDTO { MSISDN = 100 } },
                SelectedCompany = new CompanyDTO { ID = 3 },
                ReleaseDate = new DateTime(2031, 5, 4)
            };

            // Ok is not awaited; the test instead awaits the captured body, which is set once the
            // request reaches the handler.
            dialog.Ok();

            // The body is a JSON list of numbers, and the chosen date must appear as the number's
            // ReservedReleaseDate.
            var sent = JsonSerializer.Deserialize<List<NumberDTO>>(await server.Body.Task);
            Assert.Equal(new DateTime(2031, 5, 4), Assert.Single(sent).ReservedReleaseDate);
        }
    }

    /// <summary>Keeps the body of the reserve request and refuses it (a success would show a message box).</summary>
    internal class RefusedReserve : HttpMessageHandler
    {
        /// <summary>
        /// RunContinuationsAsynchronously stops the awaiting test from resuming inline inside
        /// TrySetResult on the handler's thread.
        /// </summary>
        public TaskCompletionSource<string> Body { get; } = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // TrySetResult keeps only the first body if more than one request arrives.
            Body.TrySetResult(await request.Content.ReadAsStringAsync());
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("{\"success\":false,\"errors\":[]}", Encoding.UTF8, "application/json") };
        }
    }

    /// <summary>
    /// Records instead of showing: the dictionary overloads record the keys, the message overload
    /// records the message, and each of these returns null. The remaining members throw
    /// NotSupportedException, so an unexpected history or single-error call fails the test.
    /// </summary>
    internal class WLConfigErrors : IDialogHandler
    {
        public List<string> Shown { get; } = new List<string>();
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null) { Shown.AddRange(errors.Keys); return null; }
        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null) { Shown.Add(message); return null; }
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<WPFDialogs.Presentation.Error>> errors, string title = null) { Shown.AddRange(errors.Keys); return null; }
        public DialogResult<ErrorsResult> ShowErrors(string message, WPFDialogs.Presentation.Error error, string title = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
    }
}
