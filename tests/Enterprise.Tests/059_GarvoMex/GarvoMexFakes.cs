/*
 * Holds the in-memory services the billing screen tests inject. BillingStore answers both the
 * import and the billing-data interfaces from plain lists and records calls as short text lines;
 * MappingDialog answers the product-mapping dialog without a window; ShownErrors records error
 * lists. Tests fill the store's lists and its Failing set, build a view model on these objects,
 * run one action, then compare Calls, the lists and Shown. Ids the store hands out start at 50 and
 * are shared by uploads and new mappings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonDTO;
using GarvoMex;
using GarvoMex.Models;
using GarvoMex.Presentations;
using GarvoMex.Services;
using TaldeFen.Contracts;
using TaldeFen.Enums;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;
using Error = WPFDialogs.Presentation.Error;

namespace Enterprise.Tests.GarvoMex
{
    internal static class Resp
    {
        /// <summary>
        /// Builds a failed response with one error, code 10 and the given message; this is what the
        /// store returns for anything listed in Failing.
        /// </summary>
        public static ResponseDTO<T> Fail<T>(string message) =>
            new ResponseDTO<T>(new List<ErrorDTO> { new ErrorDTO { ErrorCode = 10, Message = message } });
    }

    /// <summary>
    /// The billing service in memory. The import and billing services of the part pin the
    /// "Romance Standard Time" zone, which Mono cannot find (TimeZoneNotFoundException), so the view
    /// models are given these in-test services; the part's NormalizationService runs on the real
    /// client against the local stand-in.
    /// </summary>
    internal class BillingStore : IImportService, IBillingDataService
    {
        /// <summary>
        /// One counter serves uploads and new mappings, so the first of either gets 50, the next
        /// 51, and so on; ids seeded by tests are not checked against it.
        /// </summary>
        private int nextId = 50;
        /// <summary>
        /// Lines are appended in call order. GetProductMappings and GetWlOperators add none, so
        /// exact-sequence checks see only logs, uploads, deletes, cdrs, adds and updates.
        /// </summary>
        public List<string> Calls { get; } = new();
        public List<ImportLogDTO> Logs { get; } = new();
        public List<ProductMappingDTO> Mappings { get; } = new();
        public List<ZenranixCDRRawDTO> Cdrs { get; } = new();
        /// <summary>
        /// Holds file paths for uploads and product identifiers for new mappings that must fail;
        /// one set serves both.
        /// </summary>
        public HashSet<string> Failing { get; } = new();

        // IImportService
        public Task<ResponseDTO<List<ImportLog>>> GetImportLogs()
        {
            Calls.Add("logs");
            // Wraps each stored DTO in a fresh ImportLog, so the screen sees whatever Logs holds
            // at the time of the call.
            return Task.FromResult(new ResponseDTO<List<ImportLog>>(Logs.Select(x => new ImportLog(x)).ToList()));
        }

        public Task<ResponseDTO> DeleteBatch(BillingType billingType, int batchId)
        {
            Calls.Add($"delete {billingType} {batchId}");
            // Deletes by id alone, while billingType is only recorded; a missing id removes
            // nothing and still reports success.
            Logs.RemoveAll(x => x.ID == batchId);
            return Task.FromResult(new ResponseDTO(true));
        }

        public Task<ResponseDTO<ImportLogDTO>> UploadCdrData(DateTime period, string filePath) => Upload(BillingType.CDR, period, filePath);
        public Task<ResponseDTO<ImportLogDTO>> UploadSalesData(DateTime period, string filePath) => Upload(BillingType.SALE, period, filePath);

        private Task<ResponseDTO<ImportLogDTO>> Upload(BillingType type, DateTime period, string filePath)
        {
            Calls.Add($"upload {type} {filePath}");
            // A failing upload adds no log and uses up no id.
            if (Failing.Contains(filePath)) return Task.FromResult(Resp.Fail<ImportLogDTO>("Bad file"));
            // The first successful upload gets ID 50; that is the batchId the sales-normalization
            // request in the tests carries.
            var log = new ImportLogDTO { ID = nextId++, Type = type, Period = period, FileName = filePath };
            Logs.Add(log);
            return Task.FromResult(new ResponseDTO<ImportLogDTO>(log));
        }

        // IBillingDataService
        public Task<ResponseDTO<List<ZenranixRawCDR>>> GetRawCDRs(DateTime startPeriod, DateTime? endPeriod)
        {
            // Both dates are formatted as yyyy-MM-dd; a null end date formats as empty text, so
            // the line ends in a space.
            Calls.Add($"cdrs {startPeriod:yyyy-MM-dd} {endPeriod:yyyy-MM-dd}");
            // Returns every stored CDR whatever the range.
            return Task.FromResult(new ResponseDTO<List<ZenranixRawCDR>>(Cdrs.Select(x => new ZenranixRawCDR(x)).ToList()));
        }

        public Task<ResponseDTO<List<ZenranixProductMapping>>> GetProductMappings() =>
            Task.FromResult(new ResponseDTO<List<ZenranixProductMapping>>(Mappings.Select(x => new ZenranixProductMapping(Copy(x))).ToList()));

        public Task<ResponseDTO<List<WlOperatorDTO>>> GetWlOperators() =>
            Task.FromResult(new ResponseDTO<List<WlOperatorDTO>>(new List<WlOperatorDTO> { new WlOperatorDTO { ID = 1, Name = "Op one" }, new WlOperatorDTO { ID = 2, Name = "Op two" } }));

        public Task<ResponseDTO<ZenranixProductMapping>> AddProductMapping(ZenranixProductMapping mappingEntity)
        {
            Calls.Add("add " + mappingEntity.ZenranixProductIdentifier);
            // A refused add stores nothing and takes no id.
            if (Failing.Contains(mappingEntity.ZenranixProductIdentifier)) return Task.FromResult(Resp.Fail<ZenranixProductMapping>("Mapping already exists"));
            var dto = Copy(mappingEntity.Data);
            // Only the stored copy and the returned copy get the new id; the entity passed in
            // keeps its own.
            dto.ID = nextId++;
            Mappings.Add(dto);
            return Task.FromResult(new ResponseDTO<ZenranixProductMapping>(new ZenranixProductMapping(Copy(dto))));
        }

        public Task<ResponseDTO<ZenranixProductMapping>> UpdateProductMapping(ZenranixProductMapping mappingEntity)
        {
            Calls.Add($"update {mappingEntity.ID} {mappingEntity.ZenranixProductIdentifier}");
            // Replaces the row with the same ID; an ID not in the list gives index -1, and the
            // indexer then throws ArgumentOutOfRangeException.
            Mappings[Mappings.FindIndex(x => x.ID == mappingEntity.ID)] = Copy(mappingEntity.Data);
            return Task.FromResult(new ResponseDTO<ZenranixProductMapping>(new ZenranixProductMapping(Copy(mappingEntity.Data))));
        }

        /// <summary>
        /// Copies exactly these seven fields into a new DTO.
        /// </summary>
        private static ProductMappingDTO Copy(ProductMappingDTO x) => new ProductMappingDTO
        {
            ID = x.ID, WlOperatorID = x.WlOperatorID, WlOperatorName = x.WlOperatorName, Description = x.Description,
            ZenranixProductIdentifier = x.ZenranixProductIdentifier, ProductID = x.ProductID, ProductName = x.ProductName
        };

        /// <summary>
        /// These three throw, so an unexpected call fails the test.
        /// </summary>
        public Task<ResponseDTO> DeleteProductMapping(int id) => throw new NotSupportedException();
        public Task<ResponseDTO<List<ZenranixRawSalesRecord>>> GetRawSalesRecords(DateTime startPeriod, DateTime? endPeriod) => throw new NotSupportedException();
        public Task<ResponseDTO<List<ZenranixSalesRecord>>> GetRatedSalesRecords(DateTime startPeriod, DateTime? endPeriod) => throw new NotSupportedException();
    }

    /// <summary>Answers the mapping dialog with Answer after applying Edit to the row it was given.</summary>
    internal class MappingDialog : IZenranixBillingDialogFactory
    {
        /// <summary>
        /// The result the dialog reports; any value other than OK plays a user who cancels.
        /// </summary>
        public System.Windows.Forms.DialogResult Answer = System.Windows.Forms.DialogResult.OK;
        /// <summary>
        /// Runs on the row the screen passes in, before it is returned, so a test sets what the
        /// user typed.
        /// </summary>
        public Action<ZenranixProductMapping> Edit = _ => { };
        /// <summary>
        /// Operator list from the last call, kept for assertions; null until the dialog has been
        /// shown.
        /// </summary>
        public List<Item> Operators;

        public DialogResult<ZenranixProductMapping> ShowProductMappingDialog(ZenranixProductMapping newValue, List<Item> wlOperators, List<Item> products, Theme telerikTheme, string title)
        {
            Operators = wlOperators;
            Edit(newValue);
            // Returns the same instance it received, edited in place.
            return new DialogResult<ZenranixProductMapping>(Answer, newValue);
        }
    }

    /// <summary>Records the error lists shown with their message.</summary>
    internal class ShownErrors : IDialogHandler
    {
        /// <summary>
        /// Same recording as ErrorRecorder: every call appends message and list, and the other
        /// dialogs throw.
        /// </summary>
        public List<(string Message, List<ErrorDTO> Errors)> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            Shown.Add((message, errors));
            return null;
        }

        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<Error>> errors, string title = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, Error error, string title = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null) => throw new NotSupportedException();
    }
}
