/*
 * Drives a product grid for a contract page. It loads the products for the current operator id
 * through the contract service and flags those that have a price for the active company. It keeps
 * a sorted master list and exposes a filtered observable copy to the view. LoadProducts, a
 * RefreshEvent or a CompanyChangedEvent each run GetProducts, which gets contract data if missing,
 * then products and prices, then FilterProducts. Setting Filters reruns FilterProducts. The row
 * count text follows Products and SelectedProducts. A row double-click publishes an event that
 * opens the product page.
 */
using Autofac;
using Caliburn.Micro;
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.DTOs;
using CustomerContracts.Layout;
using CustomerContracts.Model;
using CustomerContracts.Services;
using WpfControls;
using DependencyInjection;
using Events;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls.GridViewColumnDataOperations;

namespace CustomerContracts.ViewModels
{
    public class ProductListViewModel : CommonListViewModel
    {
        #region Properties and fields

        private readonly ICustomerContractsService contractService;
        private readonly IEventAggregator _eventHandler;
        private readonly IConfiguration configuration;
        /// <summary>
        /// Collection bound to the grid; FilterProducts replaces it with a new instance rather than
        /// editing it.
        /// </summary>
        private ObservableCollection<Product> products = new ObservableCollection<Product>();
        private string searchText;
        private Product selectedProduct;
        private List<Product> selectedProducts = new List<Product>();
        private bool updatingData;
        /// <summary>
        /// Keys name a filter and values are its selected options; FilterProducts only acts on the
        /// "ProductGroupType" key, whose values are group ids as strings.
        /// </summary>
        private Dictionary<string, List<string>> filters = new Dictionary<string, List<string>>();
        /// <summary>
        /// Master list sorted by group then name; every filter pass starts from it.
        /// </summary>
        private List<Product> allProducts = new List<Product>();
        private bool showGroupPanel = false;
        private bool showRowCount = false;
        /// <summary>
        /// True while a load is running, so Product_PropertyChanged does not re-notify Products.
        /// </summary>
        private bool loadingProducts = false;


        #endregion


        public ProductListViewModel(ICustomerContractsService contractService, IEventAggregator eventAggregator, IConfiguration configuration) : base(configuration, eventAggregator)
        {
            this.contractService = contractService;

            _eventHandler = eventAggregator;
            // Subscribing lets the Handle overrides receive RefreshEvent and CompanyChangedEvent.
            _eventHandler.Subscribe(this);

            this.configuration = configuration;
        }

        #region Public properties

        public override Dictionary<string, List<string>> Filters {
            get => filters;
            set
            {
                if (filters == value)
                    return;
                filters = value;
                NotifyOfPropertyChange(() => Filters);
                // Only assigning a different dictionary reruns filtering; changing the current
                // dictionary in place does not.
                FilterProducts();
            }
        }

        public ContractDataDTO ContractData { get; set; }

        private async Task GetContractData(int wloperatorId)
        {
            ContractData = await contractService.GetContractData(wloperatorId);
        }
        #endregion
        #region Product functions
        private async Task GetProducts(int wloperatorId)
        {
            try
            {
                UpdatingData = true;
                loadingProducts = true;
                // Contract data is fetched only when missing, so later reloads reuse it.
                if (ContractData == null)
                    await GetContractData(wloperatorId);

                // Empties the grid while the fetch runs.
                Products.Clear();

                var products = await contractService.GetProducts(wloperatorId);
                // Sets HasPrice on these same product objects before they go into the master list.
                await FindPriceForCompany(products);

                foreach (var product in products)
                    product.ObjectState = ObjectState.Unchanged;

                // Example: (group 2, "A"), (group 1, "B"), (group 1, "A") become (1, "A"), (1,
                // "B"), (2, "A").
                allProducts = products
                    .OrderBy(p => p.ProductGroupID)
                    .ThenBy(p => p.Name)
                    .ToList();

                FilterProducts();
                loadingProducts = false;
                UpdatingData = false;
            }
            finally
            {
                // Clears the busy flag even when a service call throws.
                UpdatingData = false;
            }
        }

        /// <summary>
        /// Matches each price to a product by Id and sets HasPrice. An unsuccessful response leaves
        /// every flag unchanged, prices with no matching product are skipped, and several prices
        /// for one product set the same flag.
        /// </summary>
        private async Task FindPriceForCompany(List<Product> products)
        {
            // Get all prices which belong to the active company
            var priceResponse = await contractService.GetProductPrices(CompanyId);

            // If we don't have any prices for products
            // just finish anything
            if (!priceResponse.Success)
                return;


            // For all prices we found, match it with the products found
            foreach (var price in priceResponse.Data)
            {
                var product = products.Where(x => x.Id == price.ProductId)?.FirstOrDefault();
                // If we don't have a match just continue
                if (product == null)
                    continue;

                // If we have a match, set value so we can show it
                // in the grid
                product.HasPrice = true;
            }
        }

        /// <summary>
        /// Called from the view; async void means the caller cannot await or catch errors from
        /// OpenProduct.
        /// </summary>
        public async void RowDoubleClick(Product product)
        {
            await OpenProduct(product);
        }

        private async Task OpenProduct(Product? product)
        {
            // Sends the currently shown Products sorted by name, not the master list, so the
            // product page gets the filtered set.
            await _eventHandler.PublishOnUIThreadAsync(new OpenPageEvent(
                    typeof(ProductViewModel),
                    new ProductViewDTO(
                        product, ContractData,
                        Products.OrderBy(x => x.Name).ToList()
                        )));
        }

        public List<CompanyDTO> Companies
        {
            get
            {
                if (ContractData != null)
                    return ContractData.Companies;

                // A new empty list when contract data is not loaded yet, so bindings never get
                // null.
                return new List<CompanyDTO>();
            }
        }

        public ObservableCollection<Product> Products
        {
            get
            {
                return products;
            }
            set
            {
                if (products == value)
                    return;
                products = value;

                // Each assignment subscribes every product in the new collection to
                // Product_PropertyChanged.
                if (products != null)
                {
                    foreach (var m in products)
                    {
                        m.PropertyChanged += Product_PropertyChanged;
                    }
                }

                NotifyOfPropertyChange(() => Products);
                SetRowCountText();
            }
        }

        public override void SetRowCountText()
        {
            var text = SelectedProducts.Count() > 0 ? $"I alt: {SelectedProducts.Count()}/{Products.Count()}" : $"I alt: {Products.Count()}";
            RowCountText = text;
        }

        void Product_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (loadingProducts)
                return;
            // Re-raising Products lets the view refresh when a field on any row changes.
            NotifyOfPropertyChange(() => Products);
        }
        public Product? SelectedProduct
        {
            get
            {
                return selectedProduct;
            }
            set
            {
                if (selectedProduct == value)
                    return;
                selectedProduct = value;
                NotifyOfPropertyChange(() => SelectedProduct);
            }
        }
        public List<Product> SelectedProducts
        {
            get
            {
                return selectedProducts;
            }
            set
            {
                if (selectedProducts == value)
                    return;
                // Null becomes an empty list so SetRowCountText can always count it.
                selectedProducts = value is not null ? value : new List<Product>();
                NotifyOfPropertyChange(() => SelectedProducts);
                SetRowCountText();
            }
        }
        public bool UpdatingData
        {
            get
            {
                return updatingData;
            }
            set
            {
                if (updatingData == value)
                    return;
                updatingData = value;
                NotifyOfPropertyChange(() => UpdatingData);
            }
        }

        /// <summary>
        /// Reloads everything for the operator id held by the base class.
        /// </summary>
        public override async void Handle(RefreshEvent e)
        {
            await GetProducts(WloperatorId);
        }

        private void FilterProducts()
        {
            // Set a placeholder for products
            var filtered = new List<Product>();
            // If we have no filters we remove the grid view filtering
            // and show everything
            if (!Filters.Any())
            {
                // No filters shows the whole master list, keeping its group-then-name order.
                Products = new ObservableCollection<Product>(allProducts);
                return;
            }

            // For all filters -> iterate them
            // For all their values -> iterate them
            foreach (var filterKv in (Filters))
            {
                foreach (var filterValue in filterKv.Value)
                {
                    // Other keys are ignored, so filters holding only other keys give an empty
                    // grid.
                    if (filterKv.Key == "ProductGroupType")
                    {
                        // Values within the key are OR-ed. Example: "1" then "3" gives the group 1
                        // products followed by the group 3 products. A repeated value adds the
                        // same products twice, and a non-numeric value makes int.Parse throw.
                        filtered.AddRange(allProducts.Where(x => x.ProductGroupID == int.Parse(filterValue)).ToList());
                    }
                }
            }

            // add to the products
            Products = new ObservableCollection<Product>(filtered);
        }
        #endregion

        #region Constructor functions
        public async void LoadProducts()
        {
            await GetProducts(WloperatorId);
        }
        #endregion
        public override async void Handle(CompanyChangedEvent message)
        {
            // The base handling runs before the reload, which then fetches products and prices
            // again.
            base.Handle(message);
            await GetProducts(WloperatorId);
        }
    }
}
