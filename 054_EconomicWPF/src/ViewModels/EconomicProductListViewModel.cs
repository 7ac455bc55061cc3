/*
 * Backs the product list. LoadData asks the product service for the operator's products, keeps the
 * full result in allProducts and shows it through Products. FilterData rebuilds Products from
 * allProducts according to Filters, so filtering never removes rows from the source list.
 * Selection arrives from the view through SelectedProducts. A failed load is shown as an error
 * dialog under a "Loading" heading and leaves the previous rows in place.
 */
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using Economic.ThirdPartyModels.Models;
using Economics.Contracts.Enums;
using EconomicWPF.Presentation;
using Microsoft.Extensions.Configuration;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.Eventing.Reader;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Translations;
using WPFDialogs.Interfaces;
using WpfControls;
using EconomicWPF.Layout;
using ApiClients.EconomicAPI;
using EconomicWPF.Services;

namespace EconomicWPF.ViewModels
{
    public class EconomicProductListViewModel : CommonListViewModel
    {
        private readonly IProductService productService;
        private readonly IDialogHandler dialogHandler;

        /// <summary>
        /// Unfiltered rows from the last successful load; FilterData always draws from this list,
        /// not from Products.
        /// </summary>
        private List<EconomicProductPresentation> allProducts = new List<EconomicProductPresentation>();
        private EconomicProductPresentation selectedProduct;
        private List<EconomicProductPresentation> selectedProducts = new List<EconomicProductPresentation>();
        /// <summary>
        /// Rows currently shown: all of allProducts or a filtered subset of it.
        /// </summary>
        private ObservableCollection<EconomicProductPresentation> products = new ObservableCollection<EconomicProductPresentation>();
        public EconomicProductListViewModel(IConfiguration configuration, IEventAggregator eventAggregator,
            IProductService productService, IDialogHandler dialogHandler) : base(configuration, eventAggregator)
        {
            this.productService = productService;
            this.dialogHandler = dialogHandler;
        }

        public List<EconomicProductPresentation> SelectedProducts
        {
            get => selectedProducts;
            set
            {
                // Assigning the same instance raises no change notification.
                if (selectedProducts == value)
                    return;

                selectedProducts = value;
                NotifyOfPropertyChange(() => SelectedProducts);
            }
        }
        public EconomicProductPresentation SelectedProduct
        {
            get => selectedProduct;
            set
            {
                if (selectedProduct == value)
                    return;

                selectedProduct = value;
                NotifyOfPropertyChange(() => SelectedProduct);
            }
        }
        public ObservableCollection<EconomicProductPresentation> Products
        {
            get => products;
            set
            {
                if (products == value)
                    return;

                products = value;
                NotifyOfPropertyChange(() => Products);
            }
        }

        public override async Task LoadData()
        {
            try
            {
                //load products
                this.ShowBusyIndicator = true;
                var response = await productService.GetProducts(WloperatorId, ProductSearch.ALL);
                if (!response.Success)
                {
                    // The indicator is turned off before the error dialog opens rather than after
                    // it; finally then sets it to false once more.
                    this.ShowBusyIndicator = false;
                    // The service's errors are regrouped under a single "Loading" key, each
                    // becoming a dialog error with its numeric code as text and its message.
                    var errors = new Dictionary<string, List<WPFDialogs.Presentation.Error>>
                    {
                        {
                            "Loading",
                            response.Errors.Select(x => new WPFDialogs.Presentation.Error(x.Code.ToString(), x.Message)).ToList()
                        }
                    };
                    dialogHandler.ShowErrors(errors);
                    return;
                }

                // Products gets its own collection over the same items, so later filtering
                // replaces Products without touching allProducts.
                allProducts = response.Data;
                Products = new ObservableCollection<EconomicProductPresentation>(response.Data);
            }
            finally
            {
                this.ShowBusyIndicator = false;
            }


            // Reached only after a successful load; the failure path returns from inside try, so
            // the base LoadData is skipped.
            await base.LoadData();
        }
        /// <summary>
        /// Returns void, so the load cannot be awaited by its caller.
        /// </summary>
        public async void InitializeView()
        {
            await LoadData();
        }

        public override void FilterData()
        {
            List <EconomicProductPresentation> filteredProducts = new List <EconomicProductPresentation>();
            // With no filters the full list is shown again.
            if (!Filters.Any())
            {
                Products = new ObservableCollection<EconomicProductPresentation>(allProducts);
                return;
            }
            // Only the "Product Group" key is applied: each value is parsed as an int group id and
            // the matching products are appended, so values "3" and "5" show groups 3 and 5
            // together. A value that is not an integer makes int.Parse throw, and other keys add
            // no rows.
            foreach (var filter in Filters)
            {
                filter.Value.ForEach(value =>
                {
                    if (filter.Key == "Product Group")
                    {
                        filteredProducts.AddRange(allProducts.Where(x => x.ProductGroupId == int.Parse(value)).ToList());
                    }
                });
            }
            Products = new ObservableCollection<EconomicProductPresentation>(filteredProducts);
        }
    }
}
