/*
 * View model listing purchase transactions for a date range, optionally filtered by supplier and
 * product. The range comes from HandleRefresh or SetDateRange, and the filters arrive as ribbon
 * combo box events. The unique-id flag is set separately. All of these are only stored; LoadData
 * reads them to query the statistics service and replace the transaction collection.
 */
using Warehouse.Contracts.StatisticDTO;
using Warehouse.Presentations;
using CommonDTO;
using Events;
using Events.Enums;
using Caliburn.Micro;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Translations;
using WpfControls;
using Telerik.Windows.Controls.GridView;
using Warehouse.Services;

namespace Warehouse.ViewModels
{
    public class PurchaseStatisticListViewModel : CommonListViewModel
    {
        private DateTime fromDate;
        private DateTime toDate;

        private ObservableCollection<PurchaseTransaction> purchaseTransactions = new ObservableCollection<PurchaseTransaction>();
        public ObservableCollection<PurchaseTransaction> PurchaseTransactions
        {
            get
            {
                return purchaseTransactions;
            }
            set
            {
                purchaseTransactions = value;
            }
        }


        private readonly IStatisticService statisticService;
        private readonly WPFDialogs.Interfaces.IDialogHandler dialogHandler;
        /// <summary>
        /// Operator id sent to the statistics service; 1 until SetWhitelabelId replaces it.
        /// </summary>
        private int whitelabel = 1;

        /// <summary>
        /// Null means no filter on that field; both values are passed unchanged to the service.
        /// </summary>
        private int? supplierId = null;
        private int? productId = null;
        private bool includeUniqueId = false;

        public PurchaseStatisticListViewModel(IEventAggregator eventAggregator, IConfiguration configuration, IStatisticService statisticService, WPFDialogs.Interfaces.IDialogHandler dialogHandler) : base(configuration, eventAggregator)
        {
            this.statisticService = statisticService;
            this.dialogHandler = dialogHandler;
        }

        public override Task HandleRefresh(RefreshReason refreshReason, int companyId, DateTime? fromDate = null, DateTime? toDate = null)
        {
            // Both dates are required here even though the parameters are optional; a missing one
            // throws before the range is stored or the base refresh runs.
            if (fromDate == null || toDate == null) throw new Exception("Kunne ikke sætte til og fra dato");

           
            SetDateRange(fromDate.Value, toDate.Value);

            return base.HandleRefresh(refreshReason, companyId, fromDate, toDate);
        }

        public void SetDateRange(DateTime from, DateTime to)
        {
            this.fromDate = from;
            this.toDate = to;
        }

        public void SetWhitelabelId(int wlOperatorId) => whitelabel = wlOperatorId;

        public void SetIncludeUniqueId(bool includeUniqueId) => this.includeUniqueId = includeUniqueId;

        /// <summary>
        /// Read-only mirror of includeUniqueId; no change notification is raised when
        /// SetIncludeUniqueId changes it.
        /// </summary>
        public bool UniqueIdColumnVisible
        {
            get
            {
                return includeUniqueId;
            }
        }


        public override void Handle(OnRibbonComboValueChangedEvent message)
        {
            switch(message.ColumnName)
            {
                case "Supplier":
                    // Only the stored filter changes; the list is not reloaded until LoadData runs
                    // again.
                    supplierId = message.GetIntNullableValue();
                    break;
                case "Product":
                    productId = message.GetIntNullableValue();
                    break;
                // Any column name other than Supplier or Product throws.
                default:
                    throw new Exception("Unknown combobox");
            }
        }


        public override async Task LoadData()
        {

            try
            {
                ShowBusyIndicator = true;

                // The end date is moved forward one day, so a range ending on day 10 is sent as
                // ending on day 11. When the dates sit at midnight, this lets transactions from
                // the last selected day fall inside the range.
                var res = await statisticService.GetPurchaseStatistic(whitelabel, fromDate, toDate.AddDays(1), productId, supplierId, includeUniqueId);
                if (!res.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Could not get purchase statistics"), res.Errors);
                    return;
                }
                PurchaseTransactions = new ObservableCollection<PurchaseTransaction>(res.Data);
                NotifyOfPropertyChange(() => PurchaseTransactions);
            }
            finally
            {
                ShowBusyIndicator = false;
            }

        }

    }



}
