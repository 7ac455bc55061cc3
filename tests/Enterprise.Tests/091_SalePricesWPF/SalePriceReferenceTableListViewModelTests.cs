using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Net.Http;
using ApiClients.SalePricesAPI;
using Enterprise.Tests.ServicesStandIn;
using Caliburn.Micro;
using CommonDTO;
using Function = IdentityService.DTO.Function;
using Microsoft.Extensions.Configuration;
using SalePricesWPF.Interfaces;
using SalePricesWPF.Presentations;
using SalePricesWPF.Services;
using SalePricesWPF.ViewModels;
using SalesPricesSystem.Contracts.DTOs;
using Telerik.Windows.Controls;
using WpfControls.Layout;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;
using Xunit;
using Error = WPFDialogs.Presentation.Error;

namespace Enterprise.Tests.SalePrices
{
    /// <summary>
    /// Only messages or row keys are recorded, not the error texts, so tests assert on which rows
    /// failed rather than on wording.
    /// </summary>
    internal class ErrorsShown : IDialogHandler
    {
        public List<string> Shown { get; } = new();
        /// <summary>
        /// The grouped overload adds just the keys; the refused-row test expects the row's id, "2",
        /// as the key.
        /// </summary>
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null) { Shown.AddRange(errors.Keys); return null; }
        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null) { Shown.Add(message); return null; }
        /// <summary>
        /// The Presentation.Error overloads and the history dialogs throw, so reaching them fails
        /// the test.
        /// </summary>
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<Error>> errors, string title = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, Error error, string title = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
    }

    /// <summary>
    /// Any detail dialog call throws NotSupportedException and fails the test.
    /// </summary>
    internal class NoDialogs : ISalePriceDialog
    {
        public DialogResult<SalePriceReferenceTable> ShowSalePriceReferenceTableDetail(SalePriceReferenceTable value, Theme telerikTheme, string title) => throw new NotSupportedException();
        public DialogResult<SalePriceReferenceFunction> ShowSalePriceReferenceFunctionDetail(SalePriceReferenceFunction value, List<SalePriceReferenceTable> references, List<Function> functions, Theme telerikTheme, string title) => throw new NotSupportedException();
        public DialogResult<SalePrice> ShowSalePriceDetail(SalePrice value, SupportDataDTO supportData, Theme telerikTheme, string title) => throw new NotSupportedException();
        public DialogResult<SalePriceDataExchangeHistory> ShowSalePriceDataExchangeHistoryDetail(SalePriceDataExchangeHistory value, Theme telerikTheme, string title) => throw new NotSupportedException();
    }

    public class SalePriceReferenceTableListViewModelTests : IDisposable
    {
        private const string Tables = "/office/saleprices/v1/SalePriceReferences";
        private readonly StandIn standIn = new StandIn();
        private readonly ErrorsShown errors = new();

        public void Dispose() => standIn.Dispose();

        private SalePriceReferenceTableClient Client() => new SalePriceReferenceTableClient(new HttpClient(), standIn.Configuration);

        private async Task<SalePriceReferenceTableListViewModel> Loaded()
        {
            // Seeds table 1 "Products" and table 2 "Services" before the screen's first load.
            standIn.Seed(Tables, new { id = 1, tableName = "Products" }, new { id = 2, tableName = "Services" });
            // This service takes only the client; no mapper is passed in.
            var screen = new SalePriceReferenceTableListViewModel(standIn.Configuration, new EventAggregator(),
                new SalePriceReferenceTableService(Client()), errors, new NoDialogs());
            await screen.LoadData();
            return screen;
        }

        [Fact]
        public async Task Loading_lists_the_tables_as_view_only()
        {
            var screen = await Loaded();

            Assert.Equal(new[] { (1, "Products"), (2, "Services") }, screen.SalePriceReferenceTables.Select(x => (x.Id, x.TableName)));
            // Freshly loaded rows must carry no pending change.
            Assert.All(screen.SalePriceReferenceTables, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
        }

        [Fact]
        public async Task Saving_creates_updates_and_deletes_the_pending_rows()
        {
            var screen = await Loaded();
            screen.SalePriceReferenceTables[0].TableName = "Goods";
            // This screen's rows are marked Modified by hand as well as edited.
            screen.SalePriceReferenceTables[0].ObjectState = ObjectState.Modified;
            screen.SalePriceReferenceTables[1].ObjectState = ObjectState.Deleted;
            // The new row keeps the default Id 0 until the save assigns one.
            screen.SalePriceReferenceTables.Add(new SalePriceReferenceTable { TableName = "Fees", ObjectState = ObjectState.Added });

            Assert.True(await screen.SaveData());

            // Stored rows are JSON objects: the id is read as JSON text and parsed (1 stays 1),
            // and the name is cast to string.
            var stored = standIn.Stored(Tables).Select(x => (int.Parse(x["id"].ToJsonString()), (string)x["tableName"])).ToList();
            // Services was deleted, Products was renamed Goods, and Fees was added last.
            Assert.Equal(new[] { "Goods", "Fees" }, stored.Select(x => x.Item2));
            Assert.Equal(stored, screen.SalePriceReferenceTables.Select(x => (x.Id, x.TableName)));
            Assert.All(screen.SalePriceReferenceTables, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
            Assert.Empty(errors.Shown);
        }

        [Fact]
        public async Task A_refused_row_stays_pending_and_its_error_is_shown()
        {
            var screen = await Loaded();
            // Table 2 is deleted through another client, so the screen's update of it is refused.
            await Client().DeleteSalePriceReferenceTable(2);
            screen.SalePriceReferenceTables[1].TableName = "Bad";
            screen.SalePriceReferenceTables[1].ObjectState = ObjectState.Modified;

            Assert.False(await screen.SaveData());

            // Only the key "2" is shown, meaning the grouped error dialog keys the failure by the
            // row's id.
            Assert.Equal(new[] { "2" }, errors.Shown);
            // The refused row keeps Modified so a later save sends it again.
            Assert.Equal(ObjectState.Modified, screen.SalePriceReferenceTables.Single(x => x.Id == 2).ObjectState);
            // Only Products remains stored, unchanged; the refused update created nothing.
            Assert.Equal("Products", Assert.Single(standIn.Stored(Tables))["tableName"].ToString());
        }
    }
}
