/*
 * Shows the history of one unique ware, identified by product id and unique id, for a whitelabel
 * operator. Transaction type, source and status are rendered as translated text. Unlike the
 * date-range lists, it is loaded by calling LoadUniqueWareHistory directly with the product and
 * unique id. The translation lookups are built in the constructor so a load can translate at once.
 * Translate rebuilds them and rewrites the loaded rows in place when the language changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Caliburn.Micro;
using CommonDTO;
using Events;
using Microsoft.Extensions.Configuration;
using Warehouse.Contracts.DTO;
using Warehouse.Contracts.Enums;
using Warehouse.Presentations;
using Warehouse.Services;
using WPFDialogs.Interfaces;
using WpfControls;
using Translations.Interfaces.Services;
using System.Threading.Tasks;

namespace Warehouse.ViewModels
{
    public class UniqueWareHistoryListViewModel : CommonListViewModel
    {
        private Dictionary<TransactionType, string> transactionTranslations;
        /// <summary>
        /// Keyed by the raw integer source code rather than an enum. Codes not listed here, such as
        /// 3, render as UNKNOWN.
        /// </summary>
        private Dictionary<int, string> sourceTranslations;
        private Dictionary<Status, string> statusTranslations;
        private readonly IStatisticService statisticService;
        private readonly ITranslationService translationService;
        private readonly IDialogHandler dialogHandler;
        /// <summary>
        /// Last loaded history, kept so Translate can rewrite its text fields.
        /// </summary>
        private List<UniqueWareTransaction> data;

        public ObservableCollection<UniqueWareTransaction> UniqueWareTransactions
        {
            get => uniqueWareTransactions;
            set
            {
                uniqueWareTransactions = value;

                NotifyOfPropertyChange(() => UniqueWareTransactions);
            }
        }

        /// <summary>
        /// Each row is changed in place, and null or empty text from an unmapped value becomes the
        /// translated UNKNOWN.
        /// </summary>
        private void TranslateCells(List<UniqueWareTransaction> data)
        {
            string defaultValue = Translations.Translation.GetTranslation("UNKNOWN");
            data.ForEach(x =>
            {
                x.TransactionType = transactionTranslations.GetValueOrDefault(x.Data.TransactionType);
                x.TransactionType = string.IsNullOrEmpty(x.TransactionType) ? defaultValue : x.TransactionType;

                x.SourceType = sourceTranslations.GetValueOrDefault(x.Data.SourceType);
                x.SourceType = string.IsNullOrEmpty(x.SourceType) ? defaultValue : x.SourceType;

                x.Status = statusTranslations.GetValueOrDefault(x.Data.Status);
                x.Status = string.IsNullOrEmpty(x.Status) ? defaultValue : x.Status;
            });
        }
        /// <summary>
        /// All three lookups must exist before TranslateCells runs, since it reads each of them for
        /// every row.
        /// </summary>
        private void SetTranslations()
        {
            SetTransactionTranslations();
            SetSourceTranslations();
            SetStatusTranslations();
        }

        private void SetTransactionTranslations()
        {
            transactionTranslations = new Dictionary<TransactionType, string>()
            {
                { TransactionType.Bought, Translations.Translation.GetTranslation("Bought") },
                { TransactionType.Return, Translations.Translation.GetTranslation("Return") },
                { TransactionType.Sale, Translations.Translation.GetTranslation("Sale") },
                { TransactionType.Credit, Translations.Translation.GetTranslation("Credit") },
                { TransactionType.AdjustValue, Translations.Translation.GetTranslation("AdjustValue") },
                { TransactionType.AdjustQuantity, Translations.Translation.GetTranslation("AdjustQuantity") },
                { TransactionType.WareMovement, Translations.Translation.GetTranslation("WareMovement") }
            };
        }

        private void SetSourceTranslations()
        {
            // Holds only these four codes; any other source code falls back to UNKNOWN in
            // TranslateCells.
            sourceTranslations = new Dictionary<int, string>()
            {
                { 1, Translations.Translation.GetTranslation("Purchase order") },
                { 2, Translations.Translation.GetTranslation("Delivery note") },
                { 5, Translations.Translation.GetTranslation("Movement") },
                { 4, Translations.Translation.GetTranslation("Tally") }
            };
        }

        private void SetStatusTranslations()
        {
            statusTranslations = new Dictionary<Status, string>()
            {
                { Status.NOTAPPLICABLE, Translations.Translation.GetTranslation("NOTAPPLICABLE") },
                { Status.DEFECTIVE, Translations.Translation.GetTranslation("DEFECTIVE") },
                { Status.SOLD, Translations.Translation.GetTranslation("SOLD") },
                { Status.INSTOCK, Translations.Translation.GetTranslation("INSTOCK") },
                { Status.MISSING, Translations.Translation.GetTranslation("MISSING") },
                { Status.RETURN, Translations.Translation.GetTranslation("RETURN") }
            };
        }


        private ObservableCollection<UniqueWareTransaction> uniqueWareTransactions = new ObservableCollection<UniqueWareTransaction>();
        private int whitelabel = 1;

        public UniqueWareHistoryListViewModel(
            IEventAggregator eventAggregator,
            IConfiguration configuration,
            IStatisticService statisticService,
            IDialogHandler dialogHandler,
            ITranslationService translationService
        ) : base(configuration, eventAggregator)
        {
            this.statisticService = statisticService;
            this.dialogHandler = dialogHandler;

            NotifyOfPropertyChange(() => UniqueWareTransactions);

            this.translationService = translationService;

            // Built here because LoadUniqueWareHistory translates rows without building the
            // lookups itself.
            SetTranslations();
        }

        public void SetWhitelabelId(int wlOperatorId) => whitelabel = wlOperatorId;

        public async Task LoadUniqueWareHistory(int productId, string uniqueID)
        {
            try
            {
                ShowBusyIndicator = true;

                // Fetches every transaction of that single item; no date range applies here.
                ResponseDTO<List<UniqueWareTransaction>> res = await statisticService.GetUniqueWareHistory(whitelabel, productId, uniqueID);

                if (!res.Success)
                {
                    dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Could not get unique ware history"), res.Errors);

                    // On failure the earlier data and collection stay as they were.
                    return;
                }
                data = res.Data;
                TranslateCells(data);

                // A new collection is assigned so the property change fires and views rebind.
                UniqueWareTransactions = new ObservableCollection<UniqueWareTransaction>(data);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public override void Translate()
        {
            // Unlike a load, this assigns no new collection; the existing row objects are updated
            // in place.
            if (data != null && data.Count > 0)
            {
                SetTranslations();
                TranslateCells(data);
            }

            base.Translate();
        }
    }
}
