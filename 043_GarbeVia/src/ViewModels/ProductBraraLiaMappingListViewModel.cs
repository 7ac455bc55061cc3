/*
 * Shows, edits and saves the mappings between products and CloudFactory products for one operator.
 * LoadData fetches the mappings with a filter built from the Filters dictionary, then fetches
 * support data that MapSupportData turns into the Products and CFProducts lookup lists.
 * MapProductMapping uses those lists and the term lists in SupportData to fill the display names
 * on a row, so support data must be loaded before rows are mapped. Each row carries an ObjectState
 * that the new and edit paths set and that SaveData reads to choose a create, update or delete
 * call per row. A search typed before loading finished is held and run afterwards.
 */
using GarbeVia.Interfaces;
using GarbeVia.Interfaces.Services;
using GarbeVia.Presentations;
using CommonDTO;
using FilterTool.Models;
using Caliburn.Micro;
using Events;
using Microsoft.Extensions.Configuration;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Layout;
using static FilterTool.Models.Filter;
using CloudFactorySystem.Contracts.DTOs;
using System;
using ApiClients.CloudFactoryAPI.Interfaces;
using CommonDTO.Extensions;

namespace GarbeVia.ViewModels
{
    public class ProductCloudFactoryMappingListViewModel : CommonListViewModel
    {

        #region Declarations 
        private readonly IProductCloudFactoryMappingService service; //for crud data into api 
        private readonly IDialogHandler dialogHandler; //for general warning or error messages
        private readonly IBraraLiaDialog dialog; //for loading dialog views
        /// <summary>
        /// Supplies the products, CloudFactory products and term lists that are loaded after the
        /// mappings.
        /// </summary>
        private readonly ISupportDataClient supportDataClient;

        private ProductCloudFactoryMapping selectedProductCloudFactoryMapping;// holds the selected line off the grid
        /// <summary>
        /// The last support data loaded successfully; MapProductMapping reads its billing and
        /// recursion term lists.
        /// </summary>
        private SupportDataDTO supportData;

        private bool isLoaded = false;
        private bool searchAfterLoad = false;

        private ObservableCollection<ProductCloudFactoryMapping> productCloudFactoryMappings = new ObservableCollection<ProductCloudFactoryMapping>(); //holds all the line in the grid
        //line selection
        private List<ProductCloudFactoryMapping> selectedProductCloudFactoryMappings = new List<ProductCloudFactoryMapping>(); //holds all the selected line off the grid
        
        /// <summary>
        /// Id and name pairs built from the support data products; used for a row's Product name
        /// and passed to the detail dialog.
        /// </summary>
        private List<Models.Item> products = new List<Models.Item>();
        /// <summary>
        /// One entry per CloudFactory product with a composed label; MapSupportData clears and
        /// refills this same list instance.
        /// </summary>
        private List<Models.Item> cfProducts = new List<Models.Item>();

        #endregion

        #region Constructors    
        public ProductCloudFactoryMappingListViewModel(IConfiguration configuration, IEventAggregator eventAggregator, IProductCloudFactoryMappingService service, IDialogHandler dialogHandler, IBraraLiaDialog dialog, ISupportDataClient supportDataClient)
                        :base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.dialog = dialog;
            this.supportDataClient = supportDataClient;
        }
        #endregion

        #region Properties 
        public ObservableCollection<ProductCloudFactoryMapping> ProductCloudFactoryMappings
        {
            set
            {
                if (productCloudFactoryMappings == value) return;
                productCloudFactoryMappings = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => ProductCloudFactoryMappings);
            }
            get
            {
                return productCloudFactoryMappings;
            }

        }
        public List<ProductCloudFactoryMapping> SelectedProductCloudFactoryMappings
        {
            set
            {
                if (selectedProductCloudFactoryMappings == value) return;
                selectedProductCloudFactoryMappings = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedProductCloudFactoryMappings);
            }
            get
            {
                return selectedProductCloudFactoryMappings;
            }

        }
        public ProductCloudFactoryMapping SelectedProductCloudFactoryMapping
        {
            set
            {

                if (selectedProductCloudFactoryMapping == value) return;
                selectedProductCloudFactoryMapping = value;
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedProductCloudFactoryMapping);
            }
            get
            {
                return selectedProductCloudFactoryMapping;
            }

        }
        public SupportDataDTO SupportData
        {
            get => supportData;
            set
            {
                if (supportData == value) return;
                supportData = value;
                NotifyOfPropertyChange(() => SupportData);
            }
        }
        public List<Models.Item> Products
        {
            set
            {

                if (products == value) return;
                products = value;
                NotifyOfPropertyChange(() => Products);
            }
            get
            {
                return products;
            }

        }
        public List<Models.Item> CFProducts
        {
            set
            {

                if (cfProducts == value) return;
                cfProducts = value;
                NotifyOfPropertyChange(() => CFProducts);
            }
            get
            {
                return cfProducts;
            }

        }
        #endregion

        #region Common Methods 
        public override async Task LoadData()
        {
            try
            {
                // Reset first, so a search that arrives during the awaits below is held instead of
                // filtering an outdated list.
                isLoaded = false;
                ShowBusyIndicator = true;

                var filter = GetFilter();
                var response = await service.GetProductCloudFactoryMappings(WloperatorId, filter);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Load Product Mappings"), response.Errors);
                    return;
                }

                // Fetched after the mappings; if this call fails, the mappings just fetched are
                // not shown and the grid keeps its old rows.
                var supportDataResponse = await supportDataClient.GetSupportData(WloperatorId);
                if (!supportDataResponse.Success)
                {
                    dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Load Product Mappings Support Data"), supportDataResponse.Errors);
                    return;
                }
                SupportData = supportDataResponse.Data;
                // Must run before the rows are mapped, because MapProductMapping looks names up in
                // Products and CFProducts.
                MapSupportData();

                response.Data.ForEach(x => {
                    MapProductMapping(x);
                    // Loaded rows are marked Unchanged so SaveData skips them until they are
                    // edited, added or deleted.
                    x.ObjectState = ObjectState.Unchanged;
                });
                // Replaced through the property setter so the row count text is refreshed.
                ProductCloudFactoryMappings = new ObservableCollection<ProductCloudFactoryMapping>(response.Data);

                isLoaded = true;

                if (searchAfterLoad)
                {
                    HandleSearch(SearchText);
                }
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Builds an "and" filter with up to three "eq" conditions, one for each of the keys
        /// Product, Billing Term and Recursion Term, taking only the first value of each list. For
        /// example, Product ["7"] and Billing Term [""] give the single condition ProductId eq 7.
        /// With none of the keys set, the filter has an empty condition list.
        /// </summary>
        private Filter GetFilter()
        {
            Filter filter = new Filter
            {
                Filters = new List<FilterValue>(),
                Logic = "and"
            };

            // FirstOrDefault on an empty list yields null, which IsNullOrEmpty treats the same as
            // an empty value, so no condition is added.
            if (Filters.TryGetValue("Product", out List<string> product) && !string.IsNullOrEmpty(product.FirstOrDefault()))
            {
                FilterValue filterValue = new FilterValue
                {
                    Field = "ProductId",
                    Value = product.FirstOrDefault(),
                    Operator = "eq"
                };

                filter.Filters.Add(filterValue);
            }

            if (Filters.TryGetValue("Billing Term", out List<string> billingTerm) && !string.IsNullOrEmpty(billingTerm.FirstOrDefault()))
            {
                FilterValue filterValue = new FilterValue
                {
                    Field = "BillingTerm",
                    Value = billingTerm.FirstOrDefault(),
                    Operator = "eq"
                };

                filter.Filters.Add(filterValue);
            }

            if (Filters.TryGetValue("Recursion Term", out List<string> recursionTerm) && !string.IsNullOrEmpty(recursionTerm.FirstOrDefault()))
            {
                FilterValue filterValue = new FilterValue
                {
                    Field = "RecursionTerm",
                    Value = recursionTerm.FirstOrDefault(),
                    Operator = "eq"
                };

                filter.Filters.Add(filterValue);
            }

            return filter;
        }

        private void MapSupportData()
        {
            // With no support data both lookup lists are left as they were.
            if (SupportData == null)
                return;

            // Products is replaced by a new list through its setter, which raises a change
            // notification.
            Products = SupportData.Products.Select(x => new Models.Item(x.Key, x.Value)).ToList();

            CFProducts.Clear();
            foreach (var cfProduct in SupportData.CloudFactoryProducts)
            {
                // Terms are matched by their number of months, and the first match is used.
                var billingTerm = SupportData.BillingTerms.Where(x => x.Months == cfProduct.BillingTerm).FirstOrDefault();
                var recursionTerm = SupportData.RecursionTerms.Where(x => x.Months == cfProduct.RecursionTerm).FirstOrDefault();

                // For example, Name "Office" with billing term 1 found as "Monthly" and recursion
                // term 12 with no match gives "Office - (Billing: Monthly / Recursion: 12)".
                CFProducts.Add(new Models.Item(cfProduct.Id, $"{cfProduct.Name} - (Billing: {billingTerm?.Text ?? cfProduct.BillingTerm.ToString()} / Recursion: {recursionTerm?.Text ?? cfProduct.RecursionTerm.ToString()})"));
            }
        }
        /// <summary>
        /// Product and ReferenceName are looked up again on every call and become null when no
        /// entry matches; term names are filled only when still empty.
        /// </summary>
        private void MapProductMapping(ProductCloudFactoryMapping product)
        {
            product.Product = Products.Where(x => x.Id == product.ProductId).FirstOrDefault()?.Name;
            product.ReferenceName = CFProducts.Where(x => x.ReferenceId == product.ReferenceId).FirstOrDefault()?.Name;

            // A term of zero or less is not looked up, so its name stays empty.
            if(String.IsNullOrEmpty(product.RecursionTermName) && product.RecursionTerm > 0)
            {
                product.RecursionTermName = SupportData.RecursionTerms.Where(x => x.Months == product.RecursionTerm).FirstOrDefault()?.Text;
            }
            if (string.IsNullOrEmpty(product.BillingTermName) && product.BillingTerm > 0)
            {
                product.BillingTermName = SupportData.BillingTerms.Where(x => x.Months == product.BillingTerm).FirstOrDefault()?.Text;
            }
        }
        public override async Task<bool> SaveData()
        {
            try
            {
                // Only rows marked Added, Deleted or otherwise changed are sent; freshly loaded
                // rows stay out.
                List<ProductCloudFactoryMapping> changedRows = ProductCloudFactoryMappings.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
                if (changedRows.Count == 0)
                {
                    // not error, just nothing to save - return true
                    return true;
                }

                // Set after the early return, but the finally block clears it on every path.
                ShowBusyIndicator = true;

                Dictionary<string, List<ErrorDTO>> errors = new Dictionary<string, List<ErrorDTO>>();

                // Rows are sent one at a time, and a failing row does not stop the rest; its
                // errors are collected under its Id, so several new rows with Id 0 share one
                // key and their errors are combined.
                foreach (var row in changedRows)
                {
                    ResponseDTO<ProductCloudFactoryMapping> response;
                    if (row.ObjectState == ObjectState.Added)
                    {
                        response = await service.CreateProductCloudFactoryMapping(WloperatorId, row);
                    }
                    else if (row.ObjectState == ObjectState.Deleted)
                    {
                        ResponseDTO deleted = await service.DeleteProductCloudFactoryMapping(WloperatorId, row.Id);
                        // The delete call returns a response without data, so it is wrapped; on
                        // success Data stays null and the row is only removed from the grid below.
                        response = deleted.Success ? new ResponseDTO<ProductCloudFactoryMapping>() { Success = true } : new ResponseDTO<ProductCloudFactoryMapping>(deleted.Errors);
                    }
                    else
                    {
                        response = await service.UpdateProductCloudFactoryMapping(WloperatorId, row);
                    }

                    if (!response.Success)
                    {
                        string errorKey = $"{row.Id}";
                        errors.AddErrors(errorKey, response.Errors);
                        continue;
                    }

                    // A saved row is removed and the row returned by the service is appended, so
                    // saved rows move to the end of the grid.
                    this.ProductCloudFactoryMappings.Remove(row);
                    if (response.Data != null)
                    {
                        MapProductMapping(response.Data);
                        response.Data.ObjectState = ObjectState.Unchanged;
                        ProductCloudFactoryMappings.Add(response.Data);
                    }
                }

                // If any row failed, all collected errors are shown together and false is
                // returned, though the rows that succeeded stay saved.
                if (errors.Count > 0)
                {
                    dialogHandler.ShowErrors(errors);
                    return false;
                }

                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
        /// <summary>
        /// The new row has Id 0 and is marked Added; it is only appended to the grid, and is sent
        /// to the service later by SaveData.
        /// </summary>
        public override void HandleNewEvent()
        {
            ProductCloudFactoryMapping newRow = new ProductCloudFactoryMapping
            {
                Id = 0,
                WLOperatorId = WloperatorId,
                ObjectState = ObjectState.Added,
            };

            var dialogResult = dialog.ShowProductCloudFactoryMappingDetail(newRow, Products, CFProducts, TelerikTheme, Translations.Translation.GetTranslation("New Product Mapping")); 

            // A null result or any answer other than OK drops the new row.
            if (dialogResult == null || dialogResult.Response != System.Windows.Forms.DialogResult.OK)
                return;

            this.MapProductMapping(dialogResult.Data);
            ProductCloudFactoryMappings.Add(dialogResult.Data);
        }
        public void OpenProductCloudFactoryMapping(ProductCloudFactoryMapping value)
        {
            // A copy is taken before the dialog, because the dialog gets the row itself and can
            // change it directly.
            var cloneObject = new ProductCloudFactoryMapping();

            var objectState = value.ObjectState;
            ObjectManipulator.CopyProperties(value, cloneObject);

            string header = $"{Translations.Translation.GetTranslation("Edit Product Mapping")}: {value.Id}";
            var dialogResult = dialog.ShowProductCloudFactoryMappingDetail(value, Products, CFProducts, TelerikTheme, header);

            if (dialogResult == null || dialogResult.Response != System.Windows.Forms.DialogResult.OK)
            {
                // On cancel the saved properties are copied back and the ObjectState captured
                // before the dialog is restored.
                ObjectManipulator.CopyProperties(cloneObject, value);
                value.ObjectState = objectState;
            }
            else
            {
                // On OK the names are refreshed from the lookups so the grid shows the chosen
                // product and CloudFactory product.
                MapProductMapping(dialogResult.Data);
            }
        }

        //handle search after all data is loaded
        public override void HandleSearch(string text)
        {
            // Before the first successful load only the text is stored; LoadData runs the search
            // once the rows are loaded.
            if (!isLoaded)
            {
                searchAfterLoad = true;
                SearchText = text;
                return;
            }

            base.HandleSearch(text);
        }
        #endregion

        #region Specific Methods
        /// <summary>
        /// Refreshes the Product name of the selected row after its product choice changes; with no
        /// selected row nothing happens.
        /// </summary>
        internal void ProductChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectedProductCloudFactoryMapping == null) { return; }
            SelectedProductCloudFactoryMapping.Product = Products.Where(x => x.Id == SelectedProductCloudFactoryMapping.ProductId).FirstOrDefault()?.Name;
        }

        /// <summary>
        /// Same as ProductChanged, matching the CloudFactory product list on ReferenceId.
        /// </summary>
        internal void CFProductChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectedProductCloudFactoryMapping == null) { return; }
            SelectedProductCloudFactoryMapping.ReferenceName = CFProducts.Where(x => x.ReferenceId == SelectedProductCloudFactoryMapping.ReferenceId).FirstOrDefault()?.Name;
        }

        #endregion

    }
}
