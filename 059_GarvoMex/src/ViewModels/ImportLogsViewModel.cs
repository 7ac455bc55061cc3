/*
 * Lists import batches and lets the user upload, delete or renormalize one. LoadData fetches the
 * logs into data, and Translate writes a translated billing type name into each log before
 * publishing them as a new ImportLogs collection. Upload, delete and renormalize each call a
 * service, show any errors through the dialog handler and then run LoadData, so the grid is
 * rebuilt from freshly fetched logs. ShowBusyIndicator is set at the start of each operation and
 * cleared in a finally block. Setting SelectedImportLog publishes a RowSelectionChangedEvent
 * tagged with this view model's name.
 */
using Caliburn.Micro;
using CommonDTO;
using TaldeFen.Enums;
using GarvoMex.Presentations;
using GarvoMex.Services;
using Events;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Telerik.WinControls;
using Translations;
using WPFDialogs.Interfaces;
using WpfControls;

namespace GarvoMex.ViewModels
{
    public class ImportLogsViewModel : CommonListViewModel
    {
        private readonly IImportService importService;
        private readonly INormalizationService normalizationService;
        private readonly IDialogHandler dialogHandler;
        /// <summary>
        /// A second aggregator instance: the constructor hands eventAggregator to the base class
        /// and keeps this one only for publishing selection events.
        /// </summary>
        private readonly IEventAggregator eventHandler;
        private ObservableCollection<ImportLog> importLogs = new ObservableCollection<ImportLog>();
        /// <summary>
        /// Logs from the last successful load; Translate mutates these items in place and then
        /// copies them into ImportLogs.
        /// </summary>
        private List<ImportLog> data = new List<ImportLog>();
        private ImportLog selectedImportLog;
        /// <summary>
        /// Rebuilt on every Translate that has data, so a language change picks up new texts.
        /// </summary>
        private Dictionary<BillingType, string> billingTypeTranslations;

        public ObservableCollection<ImportLog> ImportLogs
        {
            get => importLogs;
            // The whole collection is replaced rather than edited, and the change notification
            // makes the bound grid rebind.
            set
            {
                importLogs = value;
                NotifyOfPropertyChange(() => ImportLogs);
            }
        }
        public ImportLog SelectedImportLog
        {
            get => selectedImportLog;
            set
            {
                selectedImportLog = value;
                // Fire-and-forget publish; the setter raises no property change of its own.
                _ = eventHandler.PublishOnUIThreadAsync(new RowSelectionChangedEvent(nameof(ImportLogsViewModel)));
            }
        }

        public ImportLogsViewModel(IEventAggregator eventAggregator, IConfiguration configuration,
            IImportService importService, IDialogHandler dialogHandler, IEventAggregator eventHandler,
            INormalizationService normalizationService) : base(configuration, eventAggregator)
        {
            this.importService = importService;
            this.dialogHandler = dialogHandler;
            this.eventHandler = eventHandler;
            this.normalizationService = normalizationService;
        }

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                var res = await importService.GetImportLogs();
                // On failure data and ImportLogs keep whatever the previous successful load
                // produced.
                if (!res.Success)
                    dialogHandler.ShowErrors(Translation.GetTranslation("Could not get logs"), res.Errors, null, null);
                else
                {
                    data = res.Data;
                    Translate();
                }
            }
            finally { ShowBusyIndicator = false; }
        }
        public override void Translate()
        {
            if (data != null && data.Count > 0) // Don't translate if there's no data to translate, will brick the combobox
            {
                SetTranslations();
                TranslateCells();
            }

            // The collection is republished even for an empty list, so an empty result clears the
            // grid; only the translation step is skipped.
            if (data != null)
                ImportLogs = new ObservableCollection<ImportLog>(data);

            base.Translate();
        }
        public async Task UploadBillingData(BillingType billingType, DateTime period, string filePath)
        {
            try
            {
                ShowBusyIndicator = true;
                ResponseDTO<TaldeFen.Contracts.ImportLogDTO>? response = null;
                // Only CDR and SALE reach the service; any other type leaves response null and
                // ends in the "Failed to get result" message.
                if (billingType == BillingType.CDR)
                    response = await importService.UploadCdrData(period, filePath);
                else if (billingType == BillingType.SALE)
                    response = await importService.UploadSalesData(period, filePath);

                // Errors are checked before Success, so a response with Success true and a
                // non-empty Errors list shows the error dialog and still goes on to normalization
                // below.
                if (response is not null && response.Errors.Any())
                    dialogHandler.ShowErrors(Translation.GetTranslation("Could not get logs"), response.Errors, null, null);
                else if (response is not null && !response.Success)
                    RadMessageBox.Show(Translation.GetTranslation("Couldn't upload data"), Translation.GetTranslation("Couldn't upload data"), System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
                else if (response is null)
                    RadMessageBox.Show(Translation.GetTranslation("Failed to get result"), "Error", System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);

                // The normalization result is not inspected; the reload that follows runs whatever
                // the outcome.
                if (response is not null && response.Success)
                    await normalizationService.NormalizeBatch(billingType, response.Data.ID);

                // Reloads on every path. LoadData's own finally clears the busy indicator before
                // this method's finally runs.
                await LoadData();
            }
            finally { ShowBusyIndicator = false; }
        }
        public async Task DeleteBatch()
        {
            ShowBusyIndicator = true;
            try
            {
                // Reads Type and ID from the selected row's underlying data, so a row must be
                // selected before this is called.
                var res = await importService.DeleteBatch(SelectedImportLog.Data.Type, SelectedImportLog.Data.ID);

                if (!res.Success)
                    dialogHandler.ShowErrors(Translation.GetTranslation("Could not delete batch"), res.Errors, null, null);
                else
                    await LoadData();
            }
            finally { ShowBusyIndicator = false; }
        }
        public async Task RenormalizeBatch()
        {
            ShowBusyIndicator = true;
            try
            {
                // Reruns normalization for the selected batch using the same type and ID pair that
                // the upload path uses.
                var res = await normalizationService.NormalizeBatch(SelectedImportLog.Data.Type, SelectedImportLog.Data.ID);

                if (!res.Success)
                    dialogHandler.ShowErrors(Translation.GetTranslation("Could not normalize batch"), res.Errors, null, null);
                else
                    await LoadData();
            }
            finally { ShowBusyIndicator = false; }
        }

        private void SetTranslations()
        {
            SetTypeTranslations();
        }
        private void SetTypeTranslations()
        {
            billingTypeTranslations = new Dictionary<BillingType, string>
            {
                { BillingType.CDR, Translation.GetTranslation("CDR") },
                { BillingType.SALE, Translation.GetTranslation("Sale") },
            };
        }
        private void TranslateCells()
        {
            var defaultValue = Translation.GetTranslation("UNKNOWN");
            data.ForEach(x =>
            {
                // The lookup is by the enum in Data.Type; a type with no dictionary entry yields
                // null, which the next line replaces with the translated "UNKNOWN".
                x.Type = billingTypeTranslations.GetValueOrDefault(x.Data.Type);
                x.Type = string.IsNullOrEmpty(x.Type) ? defaultValue : x.Type;
            });
        }
    }
}
