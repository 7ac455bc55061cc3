/*
 * Builds a per-product storage card, with stock counts per location, for a whitelabel operator as
 * of a cutoff date. HandleRefresh stores the cutoff, and LoadData fetches the cards from the
 * statistic service and keeps them in data. SetData then flattens those cards into StorageProduct
 * rows. It first merges location names from all cards into one lookup. SetLocationCounters then
 * attaches, for each product, a counter for every known location that holds a count for it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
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
    public class StorageCardListViewModel : CommonListViewModel
    {
        private readonly IStatisticService statisticService;
        private readonly IDialogHandler dialogHandler;
        /// <summary>
        /// Last fetched cards. SetData reads this field, so data must be loaded before SetData is
        /// called.
        /// </summary>
        private List<StorageCardWhitelabelDTO> data;

        private ObservableCollection<StorageProduct> storageProducts = new ObservableCollection<StorageProduct>();
        public ObservableCollection<StorageProduct> StorageProducts
        {
            get => storageProducts;
            set
            {
                storageProducts = value;
                NotifyOfPropertyChange(() => StorageProducts);
            }
        }

        private int whitelabel = 1;
        /// <summary>
        /// Cutoff date. It starts at DateTime.MaxValue, and AddDays(1) throws on that value, so
        /// SetDateRange must set a real date before LoadData runs.
        /// </summary>
        private DateTime ultimo = DateTime.MaxValue;
        private Dictionary<int, string> locationNames;

        public StorageCardListViewModel(
            IConfiguration configuration,
            IEventAggregator eventAggregator,
            IStatisticService statisticService,
            IDialogHandler dialogHandler
        ) : base(configuration, eventAggregator)
        {
            this.statisticService = statisticService;
            this.dialogHandler = dialogHandler;
        }

        public override Task HandleRefresh(RefreshReason refreshReason, int companyId, DateTime? fromDate = null, DateTime? toDate = null)
        {
            // Only fromDate serves as the cutoff; toDate is passed on to the base unchanged.
            SetDateRange(fromDate.Value);

            return base.HandleRefresh(refreshReason, companyId, fromDate, toDate);
        }

        public void SetDateRange(DateTime ultimo)
        {
            this.ultimo = ultimo;
        }

        public void SetWhitelabelId(int wlOperatorId) => whitelabel = wlOperatorId;

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                // The bound sent is one day after the cutoff, so a cutoff at midnight reaches
                // through that whole day.
                ResponseDTO<List<StorageCardWhitelabelDTO>> res = await statisticService.GetStorageCard(whitelabel, ultimo.AddDays(1));
                if (!res.Success)
                {
                    dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Could not load storage card"), res.Errors);

                    return;
                }

                // Kept in a field so SetData can rebuild the rows from the same cards.
                data = res.Data;

                SetData();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public void SetData()
        {
            List<StorageProduct> results = new List<StorageProduct>();
            // Merges location names across all cards and skips cards without names. A location id
            // that appears in two cards makes ToDictionary throw.
            locationNames = data.Where(x => x.LocationNames != null).SelectMany(x => x.LocationNames).ToDictionary(x => x.Key, x => x.Value);

            foreach (StorageCardWhitelabelDTO card in data)
            {
                // Keyed by product id so that counters can be matched to products. A product
                // listed twice on one card makes ToDictionary throw.
                Dictionary<int, StorageProduct> products = card.StorageCardProducts
                    .Select(x => new StorageProduct(x, card.WlOperatorID, card.WlOperatorName))
                    .ToDictionary(x => x.ProductId, x => x);

                SetLocationCounters(products, card.LocationCounters);

                // Rows from every card are appended in card order, so the same product can appear
                // once per operator.
                results.AddRange(products.Select(x => x.Value).ToList());
            }

            // Assigning through the property raises the change notification, so views rebind to
            // the new rows.
            StorageProducts = new ObservableCollection<StorageProduct>(results);
        }

        private void SetLocationCounters(Dictionary<int, StorageProduct> products, Dictionary<int, Dictionary<int, int>> locationCounters)
        {
            // Uses every location known across all cards, not just this card's, so each counter
            // needs a name somewhere in the loaded data to be shown.
            List<int> locationIds = locationNames.Keys.ToList();

            foreach (KeyValuePair<int, StorageProduct> product in products)
            {
                foreach (int locationId in locationIds)
                {
                    // A counter is added only when the card has an entry for the location and that
                    // entry holds the product. For example, counters {3: {10: 5}} give product 10
                    // a count of 5 at location 3 and give product 11 nothing.
                    if (locationCounters.TryGetValue(locationId, out Dictionary<int, int> productCounters) &&
                        productCounters.TryGetValue(product.Key, out int count))
                    {
                        product.Value.AddLocationCounter(locationId, locationNames[locationId], count);
                    }
                }
            }
        }
    }
}
