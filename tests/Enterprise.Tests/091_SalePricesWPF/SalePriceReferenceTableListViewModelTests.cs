using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ApiClients.SalePricesAPI.Interfaces;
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
    /// <summary>The reference table service kept in memory; names in Refused are turned down.</summary>
    internal class ReferenceTableStore : ISalePriceReferenceTableClient
    {
        private int nextId = 100;
        public List<SalePriceReferenceTableDTO> Rows { get; } = new();
        public HashSet<string> Refused { get; } = new();
        public bool Down { get; set; }

        private static ResponseDTO<T> No<T>() => new ResponseDTO<T>(new List<ErrorDTO> { new ErrorDTO { ErrorCode = 4, Message = "refused" } });

        public Task<ResponseDTO<List<SalePriceReferenceTableDTO>>> GetSalePriceReferenceTables() =>
            Task.FromResult(Down ? No<List<SalePriceReferenceTableDTO>>() : new ResponseDTO<List<SalePriceReferenceTableDTO>>(Rows.Select(x => new SalePriceReferenceTableDTO { Id = x.Id, TableName = x.TableName }).ToList()));

        public Task<ResponseDTO<SalePriceReferenceTableDTO>> GetSalePriceReferenceTable(int id) => throw new NotSupportedException();

        public Task<ResponseDTO<SalePriceReferenceTableDTO>> CreateSalePriceReferenceTable(SalePriceReferenceTableDTO dto)
        {
            if (Refused.Contains(dto.TableName)) return Task.FromResult(No<SalePriceReferenceTableDTO>());
            var stored = new SalePriceReferenceTableDTO { Id = nextId++, TableName = dto.TableName };
            Rows.Add(stored);
            return Task.FromResult(new ResponseDTO<SalePriceReferenceTableDTO>(stored));
        }

        public Task<ResponseDTO<SalePriceReferenceTableDTO>> UpdateSalePriceReferenceTable(SalePriceReferenceTableDTO dto)
        {
            if (Refused.Contains(dto.TableName)) return Task.FromResult(No<SalePriceReferenceTableDTO>());
            Rows[Rows.FindIndex(x => x.Id == dto.Id)] = dto;
            return Task.FromResult(new ResponseDTO<SalePriceReferenceTableDTO>(dto));
        }

        public Task<ResponseDTO> DeleteSalePriceReferenceTable(int id)
        {
            Rows.RemoveAll(x => x.Id == id);
            return Task.FromResult(new ResponseDTO(true));
        }
    }

    internal class ErrorsShown : IDialogHandler
    {
        public List<string> Shown { get; } = new();
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null) { Shown.AddRange(errors.Keys); return null; }
        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null) { Shown.Add(message); return null; }
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<Error>> errors, string title = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, Error error, string title = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
    }

    internal class NoDialogs : ISalePriceDialog
    {
        public DialogResult<SalePriceReferenceTable> ShowSalePriceReferenceTableDetail(SalePriceReferenceTable value, Theme telerikTheme, string title) => throw new NotSupportedException();
        public DialogResult<SalePriceReferenceFunction> ShowSalePriceReferenceFunctionDetail(SalePriceReferenceFunction value, List<SalePriceReferenceTable> references, List<Function> functions, Theme telerikTheme, string title) => throw new NotSupportedException();
        public DialogResult<SalePrice> ShowSalePriceDetail(SalePrice value, SupportDataDTO supportData, Theme telerikTheme, string title) => throw new NotSupportedException();
        public DialogResult<SalePriceDataExchangeHistory> ShowSalePriceDataExchangeHistoryDetail(SalePriceDataExchangeHistory value, Theme telerikTheme, string title) => throw new NotSupportedException();
    }

    public class SalePriceReferenceTableListViewModelTests
    {
        private readonly ReferenceTableStore store = new();
        private readonly ErrorsShown errors = new();

        private async Task<SalePriceReferenceTableListViewModel> Loaded()
        {
            store.Rows.Add(new SalePriceReferenceTableDTO { Id = 1, TableName = "Products" });
            store.Rows.Add(new SalePriceReferenceTableDTO { Id = 2, TableName = "Services" });
            var screen = new SalePriceReferenceTableListViewModel(new ConfigurationBuilder().Build(), new EventAggregator(),
                new SalePriceReferenceTableService(store), errors, new NoDialogs());
            await screen.LoadData();
            return screen;
        }

        [Fact]
        public async Task Loading_lists_the_tables_as_view_only()
        {
            var screen = await Loaded();

            Assert.Equal(new[] { (1, "Products"), (2, "Services") }, screen.SalePriceReferenceTables.Select(x => (x.Id, x.TableName)));
            Assert.All(screen.SalePriceReferenceTables, x => Assert.Equal(ObjectState.ViewOnly, x.ObjectState));
        }

        [Fact]
        public async Task Saving_creates_updates_and_deletes_the_pending_rows()
        {
            var screen = await Loaded();
            screen.SalePriceReferenceTables[0].TableName = "Goods";
            screen.SalePriceReferenceTables[0].ObjectState = ObjectState.Modified;
            screen.SalePriceReferenceTables[1].ObjectState = ObjectState.Deleted;
            screen.SalePriceReferenceTables.Add(new SalePriceReferenceTable { TableName = "Fees", ObjectState = ObjectState.New });

            Assert.True(await screen.SaveData());

            Assert.Equal(new[] { (1, "Goods"), (100, "Fees") }, store.Rows.Select(x => (x.Id, x.TableName)));
            Assert.Equal(new[] { (1, "Goods"), (100, "Fees") }, screen.SalePriceReferenceTables.Select(x => (x.Id, x.TableName)));
            Assert.All(screen.SalePriceReferenceTables, x => Assert.Equal(ObjectState.ViewOnly, x.ObjectState));
            Assert.Empty(errors.Shown);
        }

        [Fact]
        public async Task A_refused_row_stays_pending_and_its_error_is_shown()
        {
            var screen = await Loaded();
            store.Refused.Add("Bad");
            screen.SalePriceReferenceTables[1].TableName = "Bad";
            screen.SalePriceReferenceTables[1].ObjectState = ObjectState.Modified;

            Assert.False(await screen.SaveData());

            Assert.Equal(new[] { "2" }, errors.Shown);
            Assert.Equal(ObjectState.Modified, screen.SalePriceReferenceTables.Single(x => x.Id == 2).ObjectState);
            Assert.Equal("Services", store.Rows.Single(x => x.Id == 2).TableName);
        }
    }
}
