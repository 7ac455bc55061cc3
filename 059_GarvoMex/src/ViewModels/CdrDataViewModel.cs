/*
 * Loads raw CDR records for a date range and shows them in a grid, with each record's
 * normalization status turned into display text. HandleRefresh stores the range. LoadData fetches
 * the records through the billing data service and hands them to Translate. Translate rewrites
 * each record's status text from its Data enum and publishes a new RawCdrs collection. rawCdrData
 * holds the last good fetch, so a repeat Translate call rebuilds the texts from it without going
 * back to the service.
 */
using Caliburn.Micro;
using CommonDTO;
using TaldeFen.Enums;
using GarvoMex.Presentations;
using GarvoMex.Services;
using Events.Enums;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Translations;
using WpfControls;

namespace GarvoMex.ViewModels
{
    public class CdrDataViewModel : CommonListViewModel
    {
        /// <summary>
        /// Last list returned by a successful fetch. It stays null until the first success, and a
        /// failed fetch leaves the previous list in place.
        /// </summary>
        private List<ZenranixRawCDR> rawCdrData;
        /// <summary>
        /// A new collection is assigned on each Translate rather than filled in place, so the
        /// setter's notification is what makes a bound grid rebind.
        /// </summary>
        public ObservableCollection<ZenranixRawCDR> RawCdrs
        {
            get => rawCdrs;
            set
            {
                rawCdrs = value;
                NotifyOfPropertyChange(() => RawCdrs);
            }
        }

        public ZenranixRawCDR SelectedRawCdr {
            get => selectedRawCdr;
            set => selectedRawCdr = value;
        }

        private ObservableCollection<ZenranixRawCDR> rawCdrs = new ObservableCollection<ZenranixRawCDR>();
        private ZenranixRawCDR selectedRawCdr;
        /// <summary>
        /// Both dates stay at DateTime.MinValue until SetDateRange runs, and that range would then
        /// be sent to the service.
        /// </summary>
        private DateTime fromDate;
        private DateTime toDate;
        private readonly IBillingDataService billingDataService;
        private readonly WPFDialogs.Interfaces.IDialogHandler dialogHandler;

        private Dictionary<NormalizationResult, string> normalizationResultTranslations;

        public CdrDataViewModel(Caliburn.Micro.IEventAggregator eventAggregator, IConfiguration configuration, IBillingDataService billingDataService, WPFDialogs.Interfaces.IDialogHandler dialogHandler) : base(configuration, eventAggregator)
        {
            this.billingDataService = billingDataService;
            this.dialogHandler = dialogHandler;
        }

        /// <summary>
        /// Both dates are required. The range is stored before the base refresh runs, so a load
        /// started from there queries the new range.
        /// </summary>
        public override Task HandleRefresh(RefreshReason refreshReason, int companyId, DateTime? fromDate = null, DateTime? toDate = null)
        {
            if (!fromDate.HasValue || !toDate.HasValue) throw new Exception("Kunne ikke sætte til og fra dato");

            SetDateRange(fromDate.Value, toDate.Value);

            return base.HandleRefresh(refreshReason, companyId, fromDate, toDate);
        }

        /// <summary>
        /// The finally block clears the busy flag on every path: success, the early return on a
        /// failed response, or an exception from GetRawCDRs, which is not caught here.
        /// </summary>
        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                ResponseDTO<List<ZenranixRawCDR>> res = await billingDataService.GetRawCDRs(fromDate, toDate);

                // On failure the errors are shown and rawCdrData is left untouched, so the grid
                // keeps its previous rows.
                if (!res.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Could not get CDRs"), res.Errors);
                    return;
                }

                rawCdrData = res.Data;

                Translate();                
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Also reachable without a fetch. Because the texts are rebuilt from rawCdrData, the
        /// status column can follow the current translations.
        /// </summary>
        public override void Translate()
        {
            // An empty result has nothing to translate, but it still replaces RawCdrs, so the grid
            // does not keep showing the previous range; only null leaves RawCdrs unchanged.
            if (rawCdrData != null && rawCdrData.Count > 0)
            {
                // The lookup is rebuilt on each call so it picks up the current translation
                // strings.
                SetTranslations();

                TranslateCells(rawCdrData);
            }

            if (rawCdrData != null)
                RawCdrs = new ObservableCollection<ZenranixRawCDR>(rawCdrData);

            base.Translate();
        }

        public void SetDateRange(DateTime from, DateTime to)
        {
            fromDate = from;
            toDate = to;
        }

        public override void Handle(Events.OnRibbonComboValueChangedEvent message)
        {
            base.Handle(message);
        }

        private void SetTranslations()
        {
            SetNormalizationResultTranslations();
        }

        /// <summary>
        /// Maps each of the four known NormalizationResult values to its translated text. Any other
        /// value is absent and is handled in TranslateCells.
        /// </summary>
        private void SetNormalizationResultTranslations()
        {
            normalizationResultTranslations = new Dictionary<NormalizationResult, string>()
            {
                { NormalizationResult.NotApplicable, Translation.GetTranslation("NormalizationResult.NotApplicable") },
                { NormalizationResult.Success, Translation.GetTranslation("NormalizationResult.Success") },
                { NormalizationResult.Failed, Translation.GetTranslation("NormalizationResult.Failed") },
                { NormalizationResult.Pending, Translation.GetTranslation("NormalizationResult.Pending") },
            };
        }

        /// <summary>
        /// Overwrites the display string on each record in place, reading from
        /// x.Data.NormalizationResult rather than the previous text. Running it twice therefore
        /// gives the same result as running it once.
        /// </summary>
        private void TranslateCells(List<ZenranixRawCDR> data)
        {
            string defaultValue = Translation.GetTranslation("UNKNOWN");

            data.ForEach(x =>
            {
                // GetValueOrDefault returns null for an enum value without a key. For example, a
                // value outside the four mapped ones yields null and then the UNKNOWN text on the
                // next line.
                x.NormalizationResult = normalizationResultTranslations.GetValueOrDefault(x.Data.NormalizationResult);
                x.NormalizationResult = string.IsNullOrEmpty(x.NormalizationResult) ? defaultValue : x.NormalizationResult;
            });
        }
    }
}
