/*
 * Opens the dialog for creating a supplier invoice, building its view model from the window
 * manager, event aggregator, dialog handler and purchase order service injected here.
 */
using Caliburn.Micro;
using System.Collections.Generic;
using Warehouse.Contracts.DTO;
using WPFDialogs.Interfaces;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using Warehouse.ViewModels.Dialogs;


namespace Warehouse.Services
{
    public class WarehouseDialogHandler : IWarehouseDialogHandler
    {
        private readonly IWindowManager windowManager;
        private readonly IEventAggregator eventAggregator;
        private readonly IDialogHandler dialogHandler;
        private readonly IPurchaseOrderService purchaseOrderService;
        public WarehouseDialogHandler(IWindowManager windowManager, IEventAggregator eventAggregator, IDialogHandler dialogHandler, IPurchaseOrderService purchaseOrderService)
        {
            this.windowManager = windowManager;
            this.eventAggregator = eventAggregator;
            this.dialogHandler = dialogHandler;
            this.purchaseOrderService = purchaseOrderService;
        }

      

        /// <summary>
        /// A new dialog view model is created on every call, bound to the given operator id, and
        /// its Show result is returned unchanged so the caller can check whether the user
        /// confirmed.
        /// </summary>
        public DialogResult CreateNewSupplierInvoice(int wlOperatorID,
            List<ProductDTO> products,
            PurchaseOrderDTO purchaseOrder,
            Theme telerikTheme,
            string title)
        {
            var vm = new CreateInvoiceDialogViewModel(wlOperatorID, eventAggregator, windowManager, dialogHandler, purchaseOrderService);
            return vm.Show(products, purchaseOrder, telerikTheme, title);
        }
    }
}
