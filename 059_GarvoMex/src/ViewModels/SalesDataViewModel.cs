/*
 * Shows raw and rated sales records for a date range as two bound collections, with a selected tab
 * index. HandleRefresh requires both dates, stores them through SetDateRange and then defers to
 * the base refresh. LoadData requests raw and then rated records for the stored range. If either
 * request fails, the errors are merged into one dialog and nothing is replaced. Otherwise both
 * lists are stored, and Translate fills the displayed normalization result on raw records and
 * republishes both collections.
 */
using Caliburn.Micro;
using CommonDTO;
using TaldeFen.Enums;
using GarvoMex.Presentations;
using GarvoMex.Services;
using Events;
using Events.Enums;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Telerik.WinControls.Data;
using Translations;
using WPFDialogs.Interfaces;
using WpfControls;

namespace GarvoMex.ViewModels
{
    public class SalesDataViewModel : CommonListViewModel
    {
        private ObservableCollection<ZenranixRawSalesRecord> rawSalesRecords = new ObservableCollection<ZenranixRawSalesRecord>();
        private ObservableCollection<ZenranixSalesRecord> ratedSalesRecords = new ObservableCollection<ZenranixSalesRecord>();
        /// <summary>
        /// Both lists stay null until the first load where both requests succeed; Translate skips
        /// whichever one is null.
        /// </summary>
        private List<ZenranixRawSalesRecord> rawSalesData;
        private List<ZenranixSalesRecord> ratedSalesData;
        private ZenranixRawSalesRecord selectedRawSalesRecord;
        private ZenranixRawSalesRecord selectedRatedSalesRecord;

        private readonly IBillingDataService billingDataService;
        private readonly IDialogHandler dialogHandler;

        public ObservableCollection<ZenranixRawSalesRecord> RawSalesRecords
        {
            get => rawSalesRecords;
            set
            {
                rawSalesRecords = value;
                NotifyOfPropertyChange(() => RawSalesRecords);
            }
        }
        public ObservableCollection<ZenranixSalesRecord> RatedSalesRecords
        {
            get => ratedSalesRecords;
            set
            {
                ratedSalesRecords = value;
                NotifyOfPropertyChange(() => RatedSalesRecords);
            }
        }
        /// <summary>
        /// Selection setters store the value only and raise no change notification.
        /// </summary>
        public ZenranixRawSalesRecord SelectedRawSalesRecord
        {
            get => selectedRawSalesRecord;
            set => selectedRawSalesRecord = value;
        }
        public ZenranixRawSalesRecord SelectedRatedSalesRecord
        {
            get => selectedRatedSalesRecord;
            set => selectedRatedSalesRecord = value;
        }
        /// <summary>
        /// Until SetDateRange runs, both dates hold default(DateTime), and LoadData would query
        /// with those values.
        /// </summary>
        private DateTime fromDate;
        private DateTime toDate;

        public SalesDataViewModel(IEventAggregator eventAggregator, IConfiguration configuration,
            IBillingDataService billingDataService, IDialogHandler dialogHandler) : base(configuration, eventAggregator)
        {
            this.billingDataService = billingDataService;
            this.dialogHandler = dialogHandler;
        }

        public override Task HandleRefresh(RefreshReason refreshReason, int companyId, DateTime? fromDate = null, DateTime? toDate = null)
        {
            // Both dates are required. If only one is supplied, the translated exception is thrown
            // before the dates are stored or the base refresh runs.
            if (!fromDate.HasValue || !toDate.HasValue)
                throw new Exception(Translation.GetTranslation("Could not set from and to date"));
            SetDateRange(fromDate.Value, toDate.Value);

            return base.HandleRefresh(refreshReason, companyId, fromDate, toDate);
        }
        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                ResponseDTO<List<ZenranixRawSalesRecord>> respRawData = await billingDataService.GetRawSalesRecords(fromDate, toDate);
                ResponseDTO<List<ZenranixSalesRecord>> respRatedData = await billingDataService.GetRatedSalesRecords(fromDate, toDate);

                // Both requests have already completed, so a failure in either one discards the
                // other's successful data as well.
                if (!respRawData.Success || !respRatedData.Success)
                {
                    // Appends the rated-request errors to the raw response's list, so a single
                    // dialog shows the errors from both calls.
                    respRawData.Errors.AddRange(respRatedData.Errors);
                    dialogHandler.ShowErrors(Translation.GetTranslation("Could not get sales records"), respRawData.Errors, null, null);
                }
                else
                {
                    rawSalesData = respRawData.Data;
                    ratedSalesData = respRatedData.Data;
                    Translate();
                }
            }
            finally { ShowBusyIndicator = false; }
        }

        /// <summary>
        /// Raises a change notification so the view can switch tabs when this is set.
        /// </summary>
        int selectedTabIndex;
        public int SelectedTabIndex
        {
            get { return selectedTabIndex; }
            set
            {
                selectedTabIndex = value;
                NotifyOfPropertyChange(() => SelectedTabIndex);
            }
        }

        public override void Translate()
        {
            if (rawSalesData != null && rawSalesData.Count > 0) // Don't translate if there's no data to translate, will brick the combobox
            {
                SetTranslations();
                TranslateCells(rawSalesData);
            }

            // Collections are republished even when empty. Only raw records get translated text;
            // rated records are shown as received.
            if (rawSalesData != null)
                RawSalesRecords = new ObservableCollection<ZenranixRawSalesRecord>(rawSalesData);
            if (ratedSalesData != null)
                RatedSalesRecords = new ObservableCollection<ZenranixSalesRecord>(ratedSalesData);

            base.Translate();
        }

        /// <summary>
        /// Only stores the range; it does not trigger a load.
        /// </summary>
        public void SetDateRange(DateTime from, DateTime to)
        {
            fromDate = from;
            toDate = to;
        }

        public override void Handle(OnRibbonComboValueChangedEvent message)
        {
            base.Handle(message);
        }

        /// <summary>
        /// Rebuilt on each Translate that has raw data, so the texts follow the current language.
        /// </summary>
        private Dictionary<NormalizationResult, String> normalizationResultTranslations;
        private void SetTranslations()
        {
            SetNormalizationResultTranslations();
        }
        private void SetNormalizationResultTranslations()
        {
            normalizationResultTranslations = new Dictionary<NormalizationResult, String>
            {
                { NormalizationResult.NotApplicable, Translation.GetTranslation("Not Applicable")},
                { NormalizationResult.Success, Translation.GetTranslation("Success")},
                { NormalizationResult.Failed, Translation.GetTranslation("Failed")},
                { NormalizationResult.Pending, Translation.GetTranslation("Pending")},
            };
        }
        private void TranslateCells(List<ZenranixRawSalesRecord> data)
        {
            var defaultValue = Translation.GetTranslation("UNKNOWN");

            data.ForEach(x =>
            {
                // Looks up by the enum in Data.NormalizationResult. For example, Pending gives the
                // translated "Pending", and a value outside the four entries yields null, which
                // the next line replaces with "UNKNOWN".
                x.NormalizationResult = normalizationResultTranslations.GetValueOrDefault(x.Data.NormalizationResult);
                x.NormalizationResult = string.IsNullOrEmpty(x.NormalizationResult) ? defaultValue : x.NormalizationResult;
            });
        }
    }
}
