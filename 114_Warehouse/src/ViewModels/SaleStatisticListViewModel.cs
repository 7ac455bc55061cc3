/*
 * Loads sale transaction summaries for one whitelabel operator over a date range and exposes them
 * as a bindable collection. HandleRefresh stores the range through SetDateRange before it hands
 * off to the base refresh. LoadData then queries the statistic service with the stored whitelabel
 * and dates. On failure it shows translated errors; on success it replaces the collection. The
 * whitelabel id is 1 until SetWhitelabelId changes it.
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
using Warehouse.Contracts.DTO;
using Warehouse.Presentations;
using Warehouse.Services;
using WPFDialogs.Interfaces;
using WpfControls;

namespace Warehouse.ViewModels
{
    public class SaleStatisticListViewModel : CommonListViewModel
    {
        private readonly IStatisticService statisticService;

        private readonly IDialogHandler dialogHandler;

        private ObservableCollection<SaleTransaction> saleTransactions = new ObservableCollection<SaleTransaction>();
        public ObservableCollection<SaleTransaction> SaleTransactions
        {
            get => saleTransactions;
            // The setter raises no change notification, so code that assigns a new collection must
            // notify itself, as LoadData does.
            set { saleTransactions = value; }
        }

        private int whitelabel = 1;
        private DateTime fromDate;

        private DateTime toDate;

        public SaleStatisticListViewModel(
            IEventAggregator eventAggregator,
            IConfiguration configuration,
            IStatisticService statisticService,
            IDialogHandler dialogHandler
        ) : base(configuration, eventAggregator)
        {
            this.statisticService = statisticService;
            this.dialogHandler = dialogHandler;

            NotifyOfPropertyChange(() => SaleTransactions);
        }

        public override Task HandleRefresh(RefreshReason refreshReason, int companyId, DateTime? fromDate = null, DateTime? toDate = null)
        {
            // Both ends of the range are required. If either is missing it throws before any state
            // changes, so the previous range stays in place.
            if (!fromDate.HasValue || !toDate.HasValue)
                throw new Exception("Kunne ikke sætte til og fra dato");

            // The range is stored before the base call, so whatever the base refresh does next
            // sees the new dates.
            SetDateRange(fromDate.Value, toDate.Value);

            return base.HandleRefresh(refreshReason, companyId, fromDate, toDate);
        }

        public void SetDateRange(DateTime from, DateTime to)
        {
            fromDate = from;
            toDate = to;
        }

        public void SetWhitelabelId(int wlOperatorId) => whitelabel = wlOperatorId;

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                // The upper bound sent is one day past toDate, so a toDate at midnight reaches
                // through the whole of that day.
                ResponseDTO<List<SaleTransaction>> res = await statisticService.GetSaleSummaries(whitelabel, fromDate, toDate.AddDays(1));
                if (!res.Success)
                {
                    // On failure the current collection is left as it was, and the finally block
                    // still clears the busy flag.
                    dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Could not get sales statistics"), res.Errors);

                    return;
                }

                SaleTransactions = new ObservableCollection<SaleTransaction>(res.Data);
                NotifyOfPropertyChange(() => SaleTransactions);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
    }
}
