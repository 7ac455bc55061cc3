/*
 * Lists warehouse transactions for a whitelabel operator over a date range. Each transaction's
 * type, source and per-detail move status are shown as translated text. HandleRefresh stores the
 * range, LoadData fetches the transactions, and Translate fills the display strings from
 * enum-keyed lookups before the collection is published. Translate rebuilds those lookups each
 * time it runs, so calling it again after a language change re-renders the loaded rows without
 * another fetch. Values missing from a lookup show the translated UNKNOWN text.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Linq;
using Caliburn.Micro;
using CommonDTO;
using Events;
using Events.Enums;
using Microsoft.Extensions.Configuration;
using Warehouse.Contracts.DTO;
using Warehouse.Contracts.Enums;
using Warehouse.Presentations;
using Warehouse.Services;
using WPFDialogs.Interfaces;
using WpfControls;

namespace Warehouse.ViewModels
{
    public class TransactionsListViewModel : CommonListViewModel
    {
        /// <summary>
        /// Maps raw enum values to display text. These lookups are null until SetTranslations runs,
        /// which happens only inside Translate.
        /// </summary>
        private Dictionary<TransactionType, string> transactionTranslations;
        private Dictionary<SourceType, string> sourceTypeTranslations;
        private Dictionary<MoveStatus, string> moveStatusTranslations;
        private readonly IStatisticService statisticService;
        private readonly IDialogHandler dialogHandler;
        private DateTime fromDate;
        private DateTime toDate;
        /// <summary>
        /// Last fetched rows, kept so Translate can rewrite their display fields later.
        /// </summary>
        private List<Transaction> data;

        /// <summary>
        /// All three lookups must be built before TranslateCells, which reads each of them.
        /// </summary>
        private void SetTranslations()
        {
            SetTransactionTranslations();
            SetSourceTranslations();
            SetMoveStatusTranslations();
        }

        private void SetTransactionTranslations()
        {
            transactionTranslations = new Dictionary<TransactionType, string>()
            {
                { TransactionType.Bought, Translations.Translation.GetTranslation("Warehouse.Bought") },
                { TransactionType.Return, Translations.Translation.GetTranslation("Warehouse.Return") },
                { TransactionType.Sale, Translations.Translation.GetTranslation("Warehouse.Sale") },
                { TransactionType.Credit, Translations.Translation.GetTranslation("Warehouse.Credit") },
                { TransactionType.AdjustValue, Translations.Translation.GetTranslation("Warehouse.AdjustValue") },
                { TransactionType.AdjustQuantity, Translations.Translation.GetTranslation("Warehouse.AdjustQuantity") },
                { TransactionType.WareMovement, Translations.Translation.GetTranslation("Warehouse.WareMovement") }
            };
        }

        private void SetSourceTranslations()
        {
            sourceTypeTranslations = new Dictionary<SourceType, string>()
            {
                { SourceType.PurchaseOrder, Translations.Translation.GetTranslation("Warehouse.Purchase") },
                { SourceType.Order, Translations.Translation.GetTranslation("Warehouse.Order") },
                { SourceType.Movement, Translations.Translation.GetTranslation("Warehouse.Adjustment") },
                { SourceType.Tally, Translations.Translation.GetTranslation("Warehouse.Tally") },
                { SourceType.Adjustment, Translations.Translation.GetTranslation("Warehouse.Moved") }
            };
        }

        private void SetMoveStatusTranslations()
        {
            moveStatusTranslations = new Dictionary<MoveStatus, string>()
            {
                { MoveStatus.IN, Translations.Translation.GetTranslation("InStock") },
                { MoveStatus.OUT, Translations.Translation.GetTranslation("OutOfStock") }
            };
        }

        /// <summary>
        /// Mutates each row in place: display text goes into the string fields while the raw enum
        /// values stay in Data.
        /// </summary>
        private void TranslateCells(List<Transaction> data)
        {
            string defaultValue = Translations.Translation.GetTranslation("UNKNOWN");
            data.ForEach(x =>
            {
                x.TransactionType = transactionTranslations.GetValueOrDefault(x.Data.TransactionType);
                // GetValueOrDefault yields null for an unmapped value, and null or empty text is
                // replaced by UNKNOWN.
                x.TransactionType = string.IsNullOrEmpty(x.TransactionType) ? defaultValue : x.TransactionType;

                x.SourceType = sourceTypeTranslations.GetValueOrDefault(x.Data.SourceType);
                x.SourceType = string.IsNullOrEmpty(x.SourceType) ? defaultValue : x.SourceType;

                // Each row's details are translated too, so Details must be non-null for every
                // row.
                TranslateDetails(x.Details);
            });
        }

        private void TranslateDetails(List<TransactionDetail> data)
        {
            string defaultValue = Translations.Translation.GetTranslation("UNKNOWN");
            data.ForEach(x =>
            {
                // Here only a missing key falls back to UNKNOWN; an empty translation is kept as
                // it is.
                x.MoveStatus = moveStatusTranslations.GetValueOrDefault(x.Data.MoveStatus) ?? defaultValue;
            });
        }

        private ObservableCollection<Transaction> transactions = new ObservableCollection<Transaction>();
        public ObservableCollection<Transaction> Transactions
        {
            get => transactions;
            set
            {
                transactions = value;

                // Assigning a new collection raises the change, so bound views rebind.
                NotifyOfPropertyChange(() => Transactions);
            }
        }

        private int whitelabel = 1;

        public TransactionsListViewModel(
            IEventAggregator eventAggregator,
            IConfiguration configuration,
            IStatisticService statisticService,
            IDialogHandler dialogHandler
        ) : base(configuration, eventAggregator)
        {
            NotifyOfPropertyChange(() => Transactions);

            this.statisticService = statisticService;
            this.dialogHandler = dialogHandler;
        }

        public override Task HandleRefresh(RefreshReason refreshReason, int companyId, DateTime? fromDate = null, DateTime? toDate = null)
        {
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

                // The upper bound is one day after toDate, so a midnight toDate includes that
                // whole day.
                ResponseDTO<List<Transaction>> res = await statisticService.GetTransactions(whitelabel, fromDate, toDate.AddDays(1));
                if (!res.Success)
                {
                    // On failure the previously loaded rows and collection stay as they were.
                    dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Could not get warehouse transactions"), res.Errors);

                    return;
                }

                data = res.Data;
                // Translate runs before the rows are published, so they first appear with display
                // text already filled in.
                Translate();

                Transactions = new ObservableCollection<Transaction>(res.Data);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public override void Translate()
        {
            // With nothing loaded, the lookups are not built and only the base Translate runs.
            if (data != null && data.Count > 0)
            {
                SetTranslations();
                TranslateCells(data);

                // A fresh collection is published so views pick up the rewritten strings.
                Transactions = new ObservableCollection<Transaction>(data);
            }

            base.Translate();
        }
    }
}
