/*
 * Serves as the ribbon for the purchase invoice list view. It forwards two commands, concluding a
 * purchase order and adding an invoice to it, to the view model of the active
 * PurchaseInvoiceListView. Button visibility is derived from that view model's selected purchase
 * order each time the row changes. Commands are matched case-sensitively after trimming, and any
 * other command name throws NotImplementedException.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Autofac;
using Caliburn.Micro;
using WebOrderModel;
using WebOrderModel.WCFServiceClasses;
using ApiClients.WarehouseAPI;
using Warehouse.Presentations;
using Events;


namespace jalvoTra.RibbonClasses
{
    public class PurchaseOrderRibbon : RibbonClass, IEventAggregatorHandler, IAutofacRibbon
    {
        private ILifetimeScope _dIContainer = null;
        public IEventAggregator EventAggregator
        {
            get
            {
                return _eventAggregator;
            }
            set
            {
                _eventAggregator = value;
                if (_eventAggregator != null)
                {
                    _eventAggregator.Subscribe(this);
                }
            }
        }
        public ILifetimeScope DIContainer
        {
            get
            {
                return _dIContainer;
            }
            set
            {
                _dIContainer = value;
            }

        }

        private IEventAggregator _eventAggregator = null;

        private IWarehouseClient warehouseClient;
        /// <summary>
        /// Resolved from the container on the first get and reused after that.
        /// </summary>
        public IWarehouseClient WarehouseClient
        {
            get
            {
                if (warehouseClient == null) warehouseClient = IOC.diContainer.Resolve<IWarehouseClient>();

                return warehouseClient;
            }
        }
        #region OVERRIDES

        public override async void OnCommand(MyjalvoTraRibbon command)
        {
            // While DisableEvent is set, every command is ignored.
            if (DisableEvent) return;

            string sCommand = command.Command.Trim();

            switch (sCommand)
            {
                case "ConcludePurchaseOrder":
                    await ConcludePurchaseOrder();
                    break;
                case "AddInvoiceToPurchaseOrder":
                    await AddInvoiceToPurchaseOrder();
                    break;
                default:
                    throw new NotImplementedException("The Command: " + command.Command + " is not yet implemented!");
            }
        }

        private async System.Threading.Tasks.Task ConcludePurchaseOrder()
        {
            mdiChild mdiChild = RadProgram.MdiChild;

            // If the active child is another kind of view, the command does nothing.
            if (!(mdiChild is PurchaseInvoiceListView program)) return;

            await program.ViewModel.ConcludeSelectedPurchaseOrder();


        }

        private async System.Threading.Tasks.Task AddInvoiceToPurchaseOrder()
        {
            mdiChild mdiChild = RadProgram.MdiChild;

            if (!(mdiChild is PurchaseInvoiceListView program)) return;

            await program.ViewModel.AddInvoiceToPurchaseOrder();
        }

        public override void OnSelectedRowChanged()
        {
            SetButtonStates();
        }

        private void SetButtonStates()
        {
            if (!(RadProgram.MdiChild is PurchaseInvoiceListView program)) return;


            PurchaseOrder selecdedPoItem = program.ViewModel.SelectedPurchaseOrder;
            // A null selection counts as concluded, so both buttons below are hidden when nothing
            // is selected.
            bool bConcludedItem = selecdedPoItem == null || selecdedPoItem.IsConcluded;
            bool bNullSelecdedItem = selecdedPoItem == null;

            if (bConcludedItem)
                SetCommandVisibility("ConcludePurchaseOrder", false, false);
            else
                SetCommandVisibility("ConcludePurchaseOrder", true, false);

            // Because bConcludedItem already covers null, both buttons follow the same rule: an
            // open order shows them both, while a concluded order or no selection hides them both.
            if (bNullSelecdedItem || bConcludedItem)
                SetCommandVisibility("AddInvoiceToPurchaseOrder", false, false);
            else
                SetCommandVisibility("AddInvoiceToPurchaseOrder", true, false);
        }
        #endregion
    }
}
