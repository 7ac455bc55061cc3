/*
 * Drives the reseller period screen. LoadData fetches, one after another, the import logs,
 * imported rows, normalized rows and aggregated rows for the operator and Period. It swaps in a
 * fresh collection for each call that succeeds. Collect gathers failures from every step into one
 * dictionary keyed by a label, shown in a single error dialog. ReNormalizeImportLog and
 * ShowImportHistory act on rows the view has placed in the Selected lists; the former reloads
 * everything only when all its calls succeed.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using Reseller.Presentations;
using Reseller.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using WPFDialogs.Interfaces;
using WpfControls;

namespace Reseller.ViewModels
{
    /// <summary>
    /// Screen model behind the import log, imported, normalized and aggregated grids of one period.
    /// </summary>
    public class ResellerViewModel : CommonListViewModel
    {
        private readonly IDialogHandler dialogHandler;
        private readonly IImportLogService importLogService;
        private readonly IImportService importService;
        private readonly INormalizedService normalizedService;
        private readonly IAggregatedService aggregatedService;
        private readonly IResellerDialog resellerDialog;
        /// <summary>
        /// Starts at midnight on the first day of the current UTC month; a time on the 17th gives
        /// the 1st. The three-argument constructor leaves Kind as Unspecified.
        /// </summary>
        private DateTime period = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, 1);
        /// <summary>
        /// Each grid collection starts empty so bindings have a non-null source before the first
        /// load.
        /// </summary>
        private ObservableCollection<ImportLog> importLogs = new();
        private ObservableCollection<Imported_LorvaNo> importRows = new();
        private ObservableCollection<Normalized> normalizedRows = new();
        private ObservableCollection<Aggregated> aggregatedRows = new();

        public ResellerViewModel(Caliburn.Micro.IEventAggregator eventAggregator, IConfiguration configuration, IDialogHandler dialogHandler, IImportLogService importLogService, IImportService importService, INormalizedService normalizedService, IAggregatedService aggregatedService, IResellerDialog resellerDialog)
            : base(configuration, eventAggregator)
        {
            this.dialogHandler = dialogHandler;
            this.importLogService = importLogService;
            this.importService = importService;
            this.normalizedService = normalizedService;
            this.aggregatedService = aggregatedService;
            this.resellerDialog = resellerDialog;
        }

        public DateTime Period
        {
            get { return period; }
            set
            {
                if (period == value)
                {
                    return;
                }

                period = value;
                NotifyOfPropertyChange(() => Period);
            }
        }

        /// <summary>
        /// The setter notifies even for the same instance. LoadData replaces whole collections
        /// rather than editing them, and this notification is what makes a grid rebind.
        /// </summary>
        public ObservableCollection<ImportLog> ImportLogs
        {
            get { return importLogs; }
            set { importLogs = value; NotifyOfPropertyChange(() => ImportLogs); }
        }

        public ObservableCollection<Imported_LorvaNo> ImportRows
        {
            get { return importRows; }
            set { importRows = value; NotifyOfPropertyChange(() => ImportRows); }
        }

        public ObservableCollection<Normalized> NormalizedRows
        {
            get { return normalizedRows; }
            set { normalizedRows = value; NotifyOfPropertyChange(() => NormalizedRows); }
        }

        public ObservableCollection<Aggregated> AggregatedRows
        {
            get { return aggregatedRows; }
            set { aggregatedRows = value; NotifyOfPropertyChange(() => AggregatedRows); }
        }

        /// <summary>
        /// These lists are assigned from outside the class and read by the commands. Nothing here
        /// clears them, so after a reload they may still hold rows from the previous load.
        /// </summary>
        public List<ImportLog> SelectedImportLogs { get; set; } = new();

        public List<Imported_LorvaNo> SelectedImportRows { get; set; } = new();

        public List<Normalized> SelectedNormalizedRows { get; set; } = new();

        public List<Aggregated> SelectedAggregatedRows { get; set; } = new();

        /// <summary>
        /// Loads all four grids for the operator and period; failed calls are shown together and
        /// leave their grid as it was.
        /// </summary>
        public override async Task LoadData()
        {
            // No catch is present: an exception from a service propagates, but finally still turns
            // the busy indicator off.
            try
            {
                ShowBusyIndicator = true;
                // Keyed by grid label. Each failed call adds one entry listing its errors.
                var errors = new Dictionary<string, List<WPFDialogs.Presentation.Error>>();

                // Calls are awaited one at a time. A slow call delays the rest, and a failed
                // response does not stop the later calls.
                var logs = await importLogService.GetImportLogs(WloperatorId, Period);
                // On success the grid gets a new collection built from Data. On failure it keeps
                // its previous rows, which may belong to an earlier Period.
                if (Collect(errors, "Import Log", logs)) ImportLogs = new ObservableCollection<ImportLog>(logs.Data);

                var rows = await importService.GetRows(WloperatorId, Period);
                if (Collect(errors, "Imported Data", rows)) ImportRows = new ObservableCollection<Imported_LorvaNo>(rows.Data);

                var normalized = await normalizedService.GetNormalized(WloperatorId, Period);
                if (Collect(errors, "Normalized Data", normalized)) NormalizedRows = new ObservableCollection<Normalized>(normalized.Data);

                // A CompanyId of zero or below is sent as null: 0 gives null, 12 gives 12.
                var aggregated = await aggregatedService.GetAggragated(WloperatorId, CompanyId > 0 ? CompanyId : (int?)null, Period);
                if (Collect(errors, "Aggregated Data", aggregated)) AggregatedRows = new ObservableCollection<Aggregated>(aggregated.Data);

                // The indicator is switched off before the error dialog opens so it is not left
                // showing while the user reads the errors. finally then sets it off again.
                if (errors.Any())
                {
                    ShowBusyIndicator = false;
                    dialogHandler.ShowErrors(errors);
                }
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Renormalizes each selected import log, then reloads; errors are shown per log.
        /// </summary>
        public async Task ReNormalizeImportLog()
        {
            var errors = new Dictionary<string, List<WPFDialogs.Presentation.Error>>();
            // ToList takes a snapshot, so a selection change during the awaits cannot break the
            // enumeration.
            foreach (var log in SelectedImportLogs.ToList())
            {
                // Logs are renormalized one after another. A failed response is recorded and the
                // loop moves on to the next log.
                var response = await importLogService.ReNormalize(WloperatorId, log.Id);
                // The key carries the log id, so each failing log gets its own entry. The same log
                // selected twice would overwrite its earlier entry.
                Collect(errors, $"Renormalize {log.Id}", response);
            }

            // Any failure skips the reload, so logs that did renormalize are not refreshed on
            // screen until the next load.
            if (errors.Any())
            {
                dialogHandler.ShowErrors(errors);
                return;
            }

            // Reached only when every call succeeded. An empty selection skips the loop and goes
            // straight to a reload.
            await LoadData();
        }

        /// <summary>
        /// Shows the history of the first selected imported row.
        /// </summary>
        public void ShowImportHistory()
        {
            // Only the first selected row is used. With nothing selected, the method returns
            // without opening a dialog.
            var row = SelectedImportRows.FirstOrDefault();
            if (row == null)
            {
                return;
            }

            resellerDialog.ShowImportHistory(row.Id, Translations.Translation.GetTranslation("Import History"));
        }

        /// <summary>
        /// Returns whether the response succeeded and, when it did not, stores its errors under
        /// key. Callers gate their grid update and gather failures in one step.
        /// </summary>
        private static bool Collect(Dictionary<string, List<WPFDialogs.Presentation.Error>> errors, string key, ResponseDTO response)
        {
            if (response.Success)
            {
                return true;
            }

            // A null Errors list still creates an entry, just an empty one, so the key appears in
            // the dialog. Each error code is shown through ToString, and indexing overwrites any
            // earlier entry with the same key.
            errors[key] = (response.Errors ?? new()).Select(x => new WPFDialogs.Presentation.Error(x.ErrorCode.ToString(), x.Message)).ToList();
            return false;
        }
    }
}
