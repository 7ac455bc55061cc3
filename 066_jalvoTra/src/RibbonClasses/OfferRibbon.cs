/*
 * Ribbon handler shared by the offer list and offer detail forms; it routes each command to
 * whichever of OfferListView or OfferDetailView is the active MDI child. Detail-only commands
 * (templates, email, contract create, resend, void, signed download and single-contract sync) do
 * nothing unless a detail view is active. PDF download, open order and the busy indicator work in
 * both views. Long-running commands disable their own ribbon button during the await and re-enable
 * it in finally. On form open, the detail view model gets handlers for its EnableRibbon and
 * HideRibbon events, so the view model can drive button state itself.
 */
using Autofac;
using Caliburn.Micro;
using Events;
using OfferSystem;
using OfferSystem.Interfaces.Services;
using OfferSystem.Presentations;
using System;
using Translations;
using WebOrderModel;
using WpfControls;
using WPFDialogs.Interfaces;
using IOC_Container = jalvoTra.IOC;

namespace jalvoTra.RibbonClasses
{
    public class OfferRibbon : RibbonClass, IEventAggregatorHandler, IAutofacRibbon
    {
        private IEventAggregator _eventAggregator = null;
        public IEventAggregator EventAggregator
        {
            get { return _eventAggregator; }
            set
            {
                _eventAggregator = value;
                if (_eventAggregator != null) { _eventAggregator.Subscribe(this); }
            }
        }

        public ILifetimeScope DIContainer { get; set; }

        /// <summary>
        /// Resolved from the global container on every access; the DIContainer property is not used
        /// for it.
        /// </summary>
        public IContractSyncService ContractSyncService
        {
            get
            {
                return IOC_Container.diContainer.Resolve<IContractSyncService>();
            }
        }

        public IDialogHandler DialogHandler
        {
            get
            {
                return IOC_Container.diContainer.Resolve<IDialogHandler>();
            }
        }

        public override bool OnOpenForm()
        {
            // Without the sync function, both sync commands are hidden before any view-specific
            // handling.
            var canEditContract = Helper.ValidateEmployeeFunction(EmployeeFunctions.OfferSystem_Syncs_Contracts);
            if(!canEditContract)
            {
                SetCommandVisible("SyncContract", false);
                SetCommandVisible("SyncWhitelabelContract", false);
            }

            // For any form other than a detail view, open order and single sync are disabled. In
            // the list view, row selection turns them back on.
            if(RadProgram.MdiChild is not OfferDetailView childControl)
            {
                SetCommandVisibility("OpenOrder", false);
                SetCommandVisibility("SyncContract", false);
                return base.OnOpenForm();
            }

            // Lets the detail view model enable or hide named ribbon commands directly, through
            // the two handlers below.
            childControl.ViewModel.EnableRibbon += ViewModel_EnableRibbon;
            childControl.ViewModel.HideRibbon += ViewModel_HideRibbon;

            return base.OnOpenForm();
        }

        /// <summary>
        /// Translates the view model's hide flag into visibility: a hide value of true makes the
        /// command invisible.
        /// </summary>
        private void ViewModel_HideRibbon(string command, bool hide)
        {
            SetCommandVisible(command, !hide);
        }

        private void ViewModel_EnableRibbon(string command, bool enabled)
        {
            SetCommandVisibility(command, enabled);
        }

        public override void OnCommand(MyjalvoTraRibbon command)
        {
            switch (command.Command)
            {
                case "DownloadPDF":
                    DownloadPDF();
                    break;
                case "AddDefaultTemplates":
                    AddDefaultTemplates();
                    break;
                case "SendOfferEmail":
                    SendOfferEmail();
                    break;
                case "CreateContract":
                    CreateOfferContract();
                    break;
                case "DownloadSignedOffer":
                    DownloadSignedOffer();
                    break;
                case "ResendContract":
                    ResendContract();
                    break;
                case "VoidContract":
                    VoidContract();
                    break;
                case "OpenOrder":
                    OpenOrder();
                    break;
                case "SyncWhitelabelContract":
                    SyncWhitelabelContract();
                    break;
                case "SyncContract":
                    SyncContract();
                    break;
            }
        }

        private void SendOfferEmail()
        {
            if(RadProgram.MdiChild is OfferDetailView childControl)
            {
                childControl.SendOffer();
            }
        }

        private void AddDefaultTemplates()
        {
            if (RadProgram.MdiChild is OfferDetailView childControl)
            {
                childControl.AddDefaultTemplates();
            }
        }

        private async void CreateOfferContract()
        {
            if (RadProgram.MdiChild is OfferDetailView detailView)
            {
                try
                {
                    SetCommandVisibility("CreateContract", false);
                    // Contract creation itself lives in the view model. The button stays disabled
                    // until the call ends, so it cannot be pressed again meanwhile.
                    await detailView.ViewModel.CreateOfferContract();
                }
                finally
                {
                    SetCommandVisibility("CreateContract", true);
                }
            }
        }

        private async void DownloadSignedOffer()
        {
            if (RadProgram.MdiChild is OfferDetailView detailView)
            {
                try
                {
                    SetCommandVisibility("DownloadSignedOffer", false);
                    await detailView.ViewModel.DownloadSignedOffer();
                }
                finally
                {
                    SetCommandVisibility("DownloadSignedOffer", true);
                }
            }
        }

        private async void ResendContract()
        {
            if (RadProgram.MdiChild is OfferDetailView detailView)
            {
                try
                {
                    SetCommandVisibility("ResendContract", false);
                    await detailView.ViewModel.ResendOfferContract();
                }
                finally
                {
                    SetCommandVisibility("ResendContract", true);
                }
            }
        }

        private async void VoidContract()
        {
            if (RadProgram.MdiChild is OfferDetailView detailView)
            {
                try
                {
                    SetCommandVisibility("VoidContract", false);
                    await detailView.ViewModel.VoidOfferContract();
                }
                finally
                {
                    SetCommandVisibility("VoidContract", true);
                }
            }
        }

        private void DownloadPDF()
        {
            if(RadProgram.MdiChild is OfferDetailView childControl)
            {
                childControl.DownloadPDF();
            }
            else if(RadProgram.MdiChild is OfferListView listChildControl)
            {
                listChildControl.DownloadPDF();
            }
        }

        private void OpenOrder()
        {
            // Zero stands for no order. It stays zero when neither offer view is active or the
            // list has no selected offer.
            int orderId = 0;
            //Check if offer is open
            if(RadProgram.MdiChild is OfferDetailView offerChild)
            {
                //Get order id 
                orderId = offerChild.ViewModel.Offer.OrderId;
            }
            else if(RadProgram.MdiChild is OfferListView listChild)
            {
                // A null selection falls back to zero through the null-conditional and coalescing
                // operators.
                orderId = listChild.ViewModel.SelectedOffer?.OrderId ?? 0;
            }

            //Check that orderId exists
            if (orderId == 0) return;

            // Example: a detail view whose offer has OrderId 42 opens order 42, while a list with
            // nothing selected returns before this call.
            RadMain.OpenFormHandler.OpenOrder(orderId);
        }

        #region selectedrowchanged
        public override void OnSelectedRowChanged()
        {
            // In the list view, open order, PDF and single sync depend on a row being selected.
            // The detail view always has an offer, so its two commands are simply enabled.
            if(RadProgram.MdiChild is OfferListView listChildControl)
            {
                var enabled = listChildControl.ViewModel.SelectedOffer != null;

                SetCommandVisibility("OpenOrder", enabled);
                SetCommandVisibility("DownloadPDF", enabled);
                SetCommandVisibility("SyncContract", enabled);
            }
            else if(RadProgram.MdiChild is OfferDetailView childControl)
            {
                SetCommandVisibility("OpenOrder", true);
                SetCommandVisibility("DownloadPDF", true);
            }
        }
        #endregion
        
        private async void SyncWhitelabelContract()
        {
            try
            {
                SetCommandVisibility("SyncWhitelabelContract", false);
                ShowBusy(true);

                // Syncs every active contract for the operator. ShowBusy targets whichever offer
                // view is active, and the call proceeds even if neither is.
                var response = await ContractSyncService.SyncActiveContract(Helper.WLOperatorID);
                if (!response.Success) 
                {
                    DialogHandler.ShowErrors(Translation.GetTranslation("Sync all Contracts"), response.Errors);
                    return;
                }
            }
            finally
            {
                ShowBusy(false);
                SetCommandVisibility("SyncWhitelabelContract", true);
            }
        }
        
        private async void SyncContract()
        {
            if (RadProgram.MdiChild is not OfferDetailView offerView) return;
            // Only the contract selected in the detail view is synced. With none selected, the
            // method returns before disabling anything.
            OfferContract contract = offerView.ViewModel.SelectedContract;
            if(contract == null)
            {
                return;
            }

            try
            {
                SetCommandVisibility("SyncContract", false);
                ShowBusy(true);

                var response = await ContractSyncService.SyncActiveContract(Helper.WLOperatorID, contract.Id);
                if (!response.Success)
                {
                    DialogHandler.ShowErrors(Translation.GetTranslation("Sync Contract"), response.Errors);
                    return;
                }

                // The detail data is reloaded only after a successful sync; the finally block
                // clears the busy state either way.
                await offerView.ViewModel.LoadData();
            }
            finally
            {
                ShowBusy(false);
                SetCommandVisibility("SyncContract", true);
            }
        }

        /// <summary>
        /// Looks up the active child at each call. When neither offer view is active, the call has
        /// no effect.
        /// </summary>
        private void ShowBusy(bool isBusy)
        {
            if (RadProgram.MdiChild is OfferListView listViewProgram)
            {
                listViewProgram.ViewModel.ShowBusyIndicator = isBusy;
            }
            else if (RadProgram.MdiChild is OfferDetailView detailViewProgram)
            {
                detailViewProgram.ViewModel.ShowBusyIndicator = isBusy;
            }
        }
    }
}
