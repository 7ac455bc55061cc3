/*
 * Ribbon handler for reseller data that imports CSV files, clears data and invoices the company,
 * each for Helper.WLOperatorID and a period chosen in a reseller dialog. OnCommand routes the
 * trimmed command text to one of the three operations. Each operation stops when its dialog is
 * cancelled or returns null, and shows service errors through the dialog handler. Otherwise it
 * publishes a RefreshEvent for the current company. The reseller view model is resolved lazily
 * from the Autofac scope and is read only to pre-fill the invoicing dialog.
 */
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using CommonDTO;
using Events;
using Events.Enums;
using WebOrderModel;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using Reseller.Services;
using Reseller.ViewModels;
using Reseller;

namespace jalvoTra.RibbonClasses
{
    public class ResellerRibbon : RibbonClass, IEventAggregatorHandler
    {
        #region Variables
        private IEventAggregator eventAggregator = null;
        private ILifetimeScope dIContainer = null;
        private IDialogHandler dialogHandler = null;
        private IImportService importService;
        private IResellerDialog resellerDialog;
        private IInvoiceService invoiceService;
        private ResellerViewModel resellerViewModel;
        #endregion
        #region Constructor
        /// <summary>
        /// Fields are assigned directly, so unlike setting the EventAggregator property this does
        /// not subscribe the ribbon. PublishEvent still works because it only needs the stored
        /// aggregator.
        /// </summary>
        public ResellerRibbon(IEventAggregator eventAggregator, ILifetimeScope dIContainer, IDialogHandler dialogHandler, IImportService importService, IResellerDialog resellerDialog, IInvoiceService invoiceService) : base()
        {
            this.eventAggregator = eventAggregator;
            this.dIContainer = dIContainer;
            this.dialogHandler = dialogHandler;
            this.importService = importService;
            this.resellerDialog = resellerDialog;
            this.invoiceService = invoiceService;
        }

        #endregion
        /// <summary>
        /// Async void, so the caller does not wait. Matching is case-sensitive, the "MigrateData"
        /// command runs InvoiceCompany, and unknown commands do nothing.
        /// </summary>
        public async override void OnCommand(MyjalvoTraRibbon command)
        {
            if (DisableEvent) return;

            switch (command.Command.Trim())
            {
                case "ImportCSV":
                    await ImportCSV();
                    break;
                case "ClearData":
                    await ClearData();
                    break;
                case "MigrateData":
                    await InvoiceCompany();
                    break;
            }
        }
        /// <summary>
        /// Resolved once on first access and then cached. If the type is not registered in the
        /// scope, the property returns null and tries again on the next access.
        /// </summary>
        public ResellerViewModel ResellerViewModel
        {
            get
            {
                if (this.resellerViewModel == null)
                {
                    if (DIContainer.IsRegistered(typeof(ResellerViewModel)))
                    {
                        this.resellerViewModel = DIContainer.Resolve(typeof(ResellerViewModel)) as ResellerViewModel;
                    }
                }
                return this.resellerViewModel;
            }
        }
        /// <summary>
        /// Read-only view of the scope passed to the constructor, used to resolve the view model.
        /// </summary>
        public ILifetimeScope DIContainer { get => dIContainer;  }
        public IEventAggregator EventAggregator
        {
            get
            {
                return eventAggregator;
            }
            set
            {
                eventAggregator = value;

                if (eventAggregator != null)
                    eventAggregator.Subscribe(this);
            }
        }
        /// <summary>
        /// The publish task is not awaited, so the caller continues before handlers run. With no
        /// aggregator, the event is dropped.
        /// </summary>
        protected virtual void PublishEvent(object eventObject)
        {
            if (EventAggregator != null)
                EventAggregator.PublishOnUIThreadAsync(eventObject);
        }
        private async System.Threading.Tasks.Task ImportCSV()
        {
            var dialogResponse = this.resellerDialog.ShowImportCSV(Translations.Translation.GetTranslation("Import Reseller CSV"));
            if (dialogResponse == null || dialogResponse.Response != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }


            var errors = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Error>>();
            // Files are imported one at a time with the same period, and a failure does not stop
            // the loop. Errors are keyed by bare file name and Dictionary.Add throws on a repeated
            // key, so each failing file needs a distinct name.
            foreach (var file in dialogResponse.Data.FilePaths)
            {
                // An empty file is treated as having no header. Header detection only checks whether the first
                // line contains "Linie" anywhere, case-sensitively.
                var firstLine = System.IO.File.ReadLines(file).FirstOrDefault();
                bool hasHeader = firstLine != null && firstLine.Contains("Linie");

                var response = await this.importService.Import(Helper.WLOperatorID, dialogResponse.Data.Period, file, hasHeader);
                if (!response.Success)
                {
                    errors.Add(System.IO.Path.GetFileName(file), response.Errors.Select(x => new Error(x.ErrorCode.ToString(), x.Message)).ToList());
                }
            }

            // If any file failed, no RefreshEvent is sent, even when other files were imported.
            if (errors.Any())
            {
                this.dialogHandler.ShowErrors(errors);
                return;
            }

            this.PublishEvent(new RefreshEvent(true, Helper.CurrentCompany, RefreshReason.NewData));
        }

        private async System.Threading.Tasks.Task ClearData()
        {
            var dialogResponse = this.resellerDialog.ShowClearData(Translations.Translation.GetTranslation("Clear Data"));
            if (dialogResponse == null || dialogResponse.Response != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // On failure the errors appear under the key "Clear Data" and no refresh follows. On
            // success the views are told to reload.
            var response = await this.importService.ClearData(Helper.WLOperatorID, dialogResponse.Data.Period);
            if (!response.Success)
            {
                
                var errors = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Error>>();
                errors.Add("Clear Data", response.Errors.Select(x => new Error(x.ErrorCode.ToString(), x.Message)).ToList());

                if (errors.Any())
                {
                    this.dialogHandler.ShowErrors(errors);
                    return;
                }
            }

            this.PublishEvent(new RefreshEvent(true, Helper.CurrentCompany, RefreshReason.NewData));
        }
        public async System.Threading.Tasks.Task InvoiceCompany()
        {
            // ResellerViewModel must be resolvable here, because its Period is read to pre-fill
            // the dialog. The service is then called with the period the user confirmed, which may
            // differ from it.
            var currentPeriod = ResellerViewModel.Period;
            var dialogResponse = this.resellerDialog.ShowInvoiceCompany(currentPeriod, Translations.Translation.GetTranslation("Invoice Company"));
            if (dialogResponse == null || dialogResponse.Response != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            var response = await this.invoiceService.InvoiceCompany(Helper.WLOperatorID, dialogResponse.Data.Period);
            if (!response.Success)
            {
              
                var errors = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Error>>();
                errors.Add("Invoice Company", response.Errors.Select(x => new Error(x.ErrorCode.ToString(), x.Message)).ToList());

                if (errors.Any())
                {
                    this.dialogHandler.ShowErrors(errors);
                    return;
                }
            }

            this.PublishEvent(new RefreshEvent(true, Helper.CurrentCompany, RefreshReason.NewData));
        }

        public override void OnSelectedRowChanged()
        {
            
        }
    }
}
