/*
 * View model for a list of purchase orders with their invoices, letting the user add invoices and
 * conclude an order. Product data is fetched once through SetProducts and cached; LoadData and
 * AddInvoiceToPurchaseOrder both need it before doing anything else. LoadData replaces the order
 * collection and selects the first order. It runs again after a successful conclusion or a
 * confirmed new invoice. Selection changes are broadcast on the event aggregator, and service
 * failures are shown through the dialog handler instead of being thrown.
 */
using Warehouse.Contracts.StatisticDTO;
using Warehouse.Presentations;
using CommonDTO;
using Events;
using Events.Enums;
using Caliburn.Micro;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Translations;
using WpfControls;
using Telerik.Windows.Controls.GridView;
using Warehouse.Services;
using Warehouse.Contracts.DTO;

namespace Warehouse.ViewModels
{
    public class PurchaseInvoiceListViewModel : CommonListViewModel
    {
        private readonly IWarehouseDialogHandler warehouseDialogs;
        private readonly IPurchaseOrderService purchaseOrderService;
        private readonly WPFDialogs.Interfaces.IDialogHandler dialogHandler;
        /// <summary>
        /// Operator id used for the purchase order service calls in LoadData and when concluding;
        /// stays 0 until SetWhitelabelId is called.
        /// </summary>
        private int whitelabel = 0;

        /// <summary>
        /// Cached product list; null means not yet fetched, which is the only case in which
        /// SetProducts calls the service.
        /// </summary>
        private List<Contracts.DTO.ProductDTO> products;

        private ObservableCollection<Presentations.PurchaseOrder> purchaseOrders = new ObservableCollection<Presentations.PurchaseOrder>();
        public ObservableCollection<Presentations.PurchaseOrder> PurchaseOrders
        {
            get
            {
                return purchaseOrders;
            }
            set
            {
                
                purchaseOrders = value;
            }
        }

        /// <summary>
        /// Product id to name map built from the cached products and exposed through Products.
        /// </summary>
        private Dictionary<int, string> productsDic;

        private PurchaseOrder selectedPurchaseOrder = null;
        public PurchaseOrder SelectedPurchaseOrder
        {
            get
            {
                return selectedPurchaseOrder;
            }
            set
            {
                // The reference check stops repeated assignments from publishing duplicate
                // selection events.
                if (selectedPurchaseOrder == value) return;
                selectedPurchaseOrder = value;
                // The event carries the new order, which may be null, and this view model's
                // runtime type so listeners can tell which list raised it.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedPurchaseOrder);
            }
        }

        private Invoice selectedInvoice = null;
        public Invoice SelectedInvoice
        {
            get
            {
                return selectedInvoice;
            }
            set
            {
                if (selectedInvoice == value) return;
                selectedInvoice = value;
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedInvoice);
            }
        }

        private bool showIndicator = false;
        public bool ShowIndicator
        {
            get
            {
                return showIndicator;
            }
            set
            {
               
                showIndicator = value;
            }
        }

        public PurchaseInvoiceListViewModel(IEventAggregator eventAggregator, IConfiguration configuration, IWarehouseDialogHandler warehouseDialogs, IPurchaseOrderService purchaseOrderService, WPFDialogs.Interfaces.IDialogHandler dialogHandler) : base(configuration, eventAggregator)
        {
            NotifyOfPropertyChange(() => PurchaseOrders);
            this.warehouseDialogs = warehouseDialogs;
            this.purchaseOrderService = purchaseOrderService;
            this.dialogHandler = dialogHandler;
        }

        public void SetWhitelabelId(int wlOperatorId) => whitelabel = wlOperatorId;


        public Dictionary<int, string> Products
        {
            get
            {
                return productsDic;
            }
            set
            {
                
                productsDic = value;
            }
        }


        public override async Task LoadData()
        {
            try
            {
                var hasProducts = await SetProducts();
                // If products cannot be fetched, the orders are not loaded and the current list
                // stays as it was; SetProducts has already shown the error.
                if (!hasProducts) return;
                ShowBusyIndicator = true;
                var res = await purchaseOrderService.GetPurchaseOrdersWithInvoices(whitelabel);
                
                if (!res.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Could not get purchase invoices"), res.Errors, Translation.GetTranslation("Error"), ErrorCodeTranslations.Translations);
                    return;
                }
                PurchaseOrders = new ObservableCollection<PurchaseOrder>(res.Data);
                Translate();
                // Picks the first order, or null for an empty list, and publishes a
                // SelectionChangedEvent through the setter.
                SelectedPurchaseOrder = PurchaseOrders.FirstOrDefault();
                NotifyOfPropertyChange(() => PurchaseOrders);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
           
        }

       

        public async Task ConcludeSelectedPurchaseOrder()
        {
               // A mismatch only asks for confirmation; answering Yes concludes the order anyway.
               if (!PurchaseOrderReadyForConclusion(SelectedPurchaseOrder))
               {
                     var msg = Translation.GetTranslation("Mismatch between ordered and invoiced amount. Continue?");
                     var title = Translation.GetTranslation("Conclude purchase order");
                     var concludeOrder = MessageBox.Show(msg, title, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
                     if (!concludeOrder) return;
               }
                  

            try
            {
                ShowBusyIndicator = true;
                var res = await purchaseOrderService.ConcludePurchaseOrder(whitelabel, selectedPurchaseOrder.ID);
                if (!res.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Could not conclude purchase order"), res.Errors, Translation.GetTranslation("Error"), ErrorCodeTranslations.Translations);
                    return;
                }
                 // On success the whole list is reloaded so the concluded order's new state is
                 // shown; the finally block then clears the busy flag, which LoadData also clears.
                 await LoadData();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }





        /// <summary>
        /// Sums ordered amounts and invoiced quantities per product id across all invoices and
        /// requires an exact match for every ordered product. Example: order lines for product 5
        /// with amounts 3 and 2 give 5, while invoice lines for product 5 with quantity 4 give 4,
        /// so the result is false. Products that are only invoiced are not checked, and an order
        /// with no lines counts as ready.
        /// </summary>
        private bool PurchaseOrderReadyForConclusion(PurchaseOrder pu)
        {
            var data = pu.Data;
            var ordered = data.PurchaseOrderLines
                .GroupBy(x => x.ProductID)
                .ToDictionary(x => x.Key, x=> x.Sum(l=> l.Amount));


            var invoiced = data.Invoices.SelectMany(x => x.InvoiceLines)
                .GroupBy(x => x.ProductID)
                .ToDictionary(x => x.Key, x => x.Sum(l => l.Quantity));


            foreach(var o in ordered)
            {
                if (!invoiced.TryGetValue(o.Key, out var v) || v != o.Value) 
                    return false;
            }

            return true;
        }

        public void SelectedInvoice_SelectionChanged(object src, object events)
        {
           
            SelectedPurchaseOrder.GenerateInvoiceLines();
        }

        public void SumInvoicesComboBox_Toggled(CheckBox src, RoutedEventArgs events, object dataContext)
        {
            // The data context comes from the view; anything that is not a PurchaseOrder,
            // including null, shows a warning instead.
            if(dataContext is PurchaseOrder v) v.GenerateInvoiceLines();
            else MessageBox.Show(Translation.GetTranslation("Select a purchase order first"),
                Translation.GetTranslation("Error"),
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
        }

        public async Task AddInvoiceToPurchaseOrder()
        {
            var hasProducts = await SetProducts();
            if (!hasProducts) return;
            // The dialog gets the cached products and the selected order's DTO; the list is
            // reloaded only when the dialog returns OK.
            var result = this.warehouseDialogs.CreateNewSupplierInvoice(this.WloperatorId, products, SelectedPurchaseOrder.Data, TelerikTheme, Translation.GetTranslation("Add new invoice to purchase order"));
            if (result.Response == System.Windows.Forms.DialogResult.OK) await this.LoadData();
        }

        private async Task<bool> SetProducts()
        {
			if (this.products == null)
			{
				var resp = await this.purchaseOrderService.GetProducts(this.WloperatorId);
				if (!resp.Success)
				{
					dialogHandler.ShowErrors(Translation.GetTranslation("Could not retrieve product list"), resp.Errors, Translation.GetTranslation("Error"), ErrorCodeTranslations.Translations);
					return false;
				}
				this.products = resp.Data;
				// ToDictionary throws if two products share an Id, and then Products is not set.
				Products = products.ToDictionary(x => x.Id, x => x.Name);
				NotifyOfPropertyChange(() => Products);
			}
            return true;
        }

        public override void Translate()
        {
           

            base.Translate();

            
        }

    }

}
