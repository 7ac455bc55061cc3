/*
 * Loads purchase totals per supplier for a whitelabel operator over a date range, optionally
 * filtered to one supplier. The range arrives through HandleRefresh and the supplier through the
 * ribbon combo handler, and both are only stored. LoadData later sends the whitelabel, range and
 * supplier to the statistic service. It then either replaces the bound collection with the result
 * or shows translated errors.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Caliburn.Micro;
using CommonDTO;
using Events;
using Events.Enums;
using Microsoft.Extensions.Configuration;
using Warehouse.Presentations;
using Warehouse.Services;
using WPFDialogs.Interfaces;
using WpfControls;

namespace Warehouse.ViewModels
{
    public class SummedPurchaseStatisticListViewModel : CommonListViewModel
    {
        private readonly IStatisticService statisticService;

        private readonly IDialogHandler dialogHandler;

        private ObservableCollection<SupplierStatistic> supplierStatistics = new ObservableCollection<SupplierStatistic>();
        public ObservableCollection<SupplierStatistic> SupplierStatistics
        {
            get => supplierStatistics;
            // No notification is raised here; LoadData raises it after assigning.
            set { supplierStatistics = value; }
        }

        private int whitelabel = 1;

        private DateTime fromDate;

        private DateTime toDate;

        /// <summary>
        /// Null means no supplier filter is sent to the service.
        /// </summary>
        private int? supplierId;

        public SummedPurchaseStatisticListViewModel(IStatisticService statisticService, IEventAggregator eventAggregator, IConfiguration configuration, IDialogHandler dialogHandler) : base(configuration, eventAggregator)
        {
            this.statisticService = statisticService;
            this.dialogHandler = dialogHandler;
        }

        public override async Task HandleRefresh(RefreshReason refreshReason, int companyId, DateTime? fromDate = null, DateTime? toDate = null)
        {
            // If either end is missing it throws before the stored range changes.
            if (!fromDate.HasValue || !toDate.HasValue)
                throw new Exception("Kunne ikke sætte til og fra dato");

            SetDateRange(fromDate.Value, toDate.Value);

            // Awaited only after the range is stored, so whatever the base refresh does next sees
            // the new dates.
            await base.HandleRefresh(refreshReason, companyId, fromDate, toDate);
        }

        public void SetDateRange(DateTime from, DateTime to)
        {
            fromDate = from;
            toDate = to;
        }

        public void SetWhitelabelId(int wlOperatorId) => whitelabel = wlOperatorId;

        public override void Handle(OnRibbonComboValueChangedEvent message)
        {
            // Only the Supplier combobox is expected; any other column name throws instead of
            // being ignored.
            switch (message.ColumnName)
            {
                case "Supplier":
                    // Only records the choice and reloads nothing, so the filter takes effect on
                    // the next LoadData.
                    supplierId = message.GetIntNullableValue();
                    break;
                default:
                    throw new Exception("Unknown combobox");
            }
        }

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                // The upper bound is one day after toDate, so a midnight toDate covers that full
                // day.
                ResponseDTO<List<SupplierStatistic>> res = await statisticService.GetPurchaseSummaries(whitelabel, fromDate, toDate.AddDays(1), supplierId);
                if (!res.Success)
                {
                    // On failure the existing statistics stay shown, and the finally block still
                    // clears the busy flag.
                    dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Could not get supplier statistics"), res.Errors);

                    return;
                }

                SupplierStatistics = new ObservableCollection<SupplierStatistic>(res.Data);
                NotifyOfPropertyChange(() => SupplierStatistics);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
    }
}
