/*
 * Ribbon handler for the offer contract list. It opens offer detail windows, toggles between the
 * operator's contracts and all contracts, and syncs one or all contracts through the contract sync
 * service. Program and ViewModel are re-read from the active MDI child on each access, so they are
 * null whenever another kind of form is active. Detail windows are tracked per offer id, so a
 * second open activates the existing window, and each window's Disposed event removes its entry.
 * Row selection enables the detail and single-sync commands, and form open shows the sync commands
 * only to employees with the sync function.
 */
using Autofac;
using Caliburn.Micro;
using Events;
using OfferSystem;
using OfferSystem.Delegates;
using OfferSystem.Interfaces.Services;
using OfferSystem.Presentations;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Translations;
using WebOrderModel;
using WpfControls;
using WPFDialogs.Interfaces;

namespace jalvoTra.RibbonClasses
{
    public class OfferContractListRibbon : RibbonClass, IEventAggregatorHandler, IAutofacRibbon
    {
        /// <summary>
        /// Maps an OfferId to the detail window opened for it. Entries are added only in
        /// OpenOfferDetail and removed only in PageDisposed.
        /// </summary>
        private Dictionary<int, mdiChild> offerPages = new Dictionary<int, mdiChild>();

        private IEventAggregator _eventAggregator = null;
        public IEventAggregator EventAggregator
        {
            get { return _eventAggregator; }
            set
            {
                _eventAggregator = value;

                _eventAggregator?.Subscribe(this);
            }
        }

        public ILifetimeScope DIContainer { get; set; }

        public OfferContractListView Program { get => RadProgram.MdiChild as OfferContractListView; }
        public OfferSystem.ViewModels.OfferContractListViewModel ViewModel { get => Program?.ViewModel; }
        /// <summary>
        /// Resolved from DIContainer on every access rather than cached, so DIContainer must be set
        /// before a sync command runs.
        /// </summary>
        public IContractSyncService ContractSyncService
        { 
            get
            {
                return DIContainer.Resolve<IContractSyncService>();
            }
        }
        public IDialogHandler DialogHandler
        {
            get
            {
                return DIContainer.Resolve<IDialogHandler>();
            }
        }

        public override void OnCommand(MyjalvoTraRibbon command)
        {
            switch (command.Command)
            {
                case "OpenOfferDetail":
                    OpenOfferDetail();
                    break;
                case "ShowAllContractsWL":
                    ShowAllContractsWL();
                    break;
                case "SyncContract":
                    SyncContract();
                    break;
                case "SyncAllContracts":
                    SyncAllContracts();
                    break;
                default:
                    break;
            }
        }

        private async void SyncAllContracts()
        {
            // The view model is captured before the await, so finally resets the same one even if
            // the active child changes meanwhile.
            var viewModel = ViewModel;
            if (viewModel == null) return;
            try
            {
                ViewModel.ShowBusyIndicator = true;
                SetCommandVisibility("SyncAllContracts", false);

                // Called with only the operator id, this syncs every active contract for the
                // operator. Success triggers no reload of the list.
                var response = await ContractSyncService.SyncActiveContract(Helper.WLOperatorID);
                if (!response.Success)
                {
                    DialogHandler.ShowErrors(Translation.GetTranslation("Sync All Contracts"), response.Errors);
                    return;
                }
            }
            finally
            {
                viewModel.ShowBusyIndicator = false;
                SetCommandVisibility("SyncAllContracts", true);
            }
        }

        private async void SyncContract()
        {
            var viewModel = ViewModel;
            // Needs both an active contract list and a selected row; otherwise nothing is disabled
            // or shown busy.
            if (viewModel?.SelectedOfferContract == null) return;
            try
            {
                ViewModel.ShowBusyIndicator = true;
                SetCommandVisibility("SyncContract", false);

                // Passing the selected contract's Id narrows the sync to that one contract.
                var response = await ContractSyncService.SyncActiveContract(Helper.WLOperatorID, ViewModel.SelectedOfferContract.Id);
                if (!response.Success)
                {
                    DialogHandler.ShowErrors(Translation.GetTranslation("Sync Contract"), response.Errors);
                    return;
                }
            }
            finally
            {
                viewModel.ShowBusyIndicator = false;
                SetCommandVisibility("SyncContract", true);
            }
        }

        private async void ShowAllContractsWL()
        {
            if (ViewModel == null) return;

            // The view model's own flag is flipped before reloading, so this state lives in the
            // view model rather than in the ribbon.
            ViewModel.ShowAllContracts = !ViewModel.ShowAllContracts;
            await ViewModel.LoadData();
        }

        private void OpenOfferDetail()
        {
            if (ViewModel?.SelectedOfferContract == null) return;

            // A cached window for this OfferId is reused only while it is not disposed. A disposed
            // entry falls through and is overwritten below.
            if(offerPages.TryGetValue(ViewModel.SelectedOfferContract.OfferId, out mdiChild value))
            {
                if (!value.IsDisposed)
                {
                    RadMain.Instance.SetActiveWindow(value);
                    return;
                }
            }

            var data = new OfferSystem.Models.OpenOfferData()
            {
                OrderId = ViewModel.SelectedOfferContract.OrderId,
                OfferId = ViewModel.SelectedOfferContract.OfferId,
                CompanyId = ViewModel.SelectedOfferContract.CompanyId
            };
            var parameters = new Dictionary<string, object>()
            {{ FormParameterNames.Data, data }};

            // OpenWpfForm builds the form for OfferDetailViewModel, with the open data under
            // FormParameterNames.Data. A null child is not tracked.
            mdiChild child = RadMain.Instance.OpenWpfForm(typeof(OfferSystem.ViewModels.OfferDetailViewModel), parameters);

            if (child is not null)
            {
                // Hooking Disposed lets the map drop the entry once the window closes.
                child.Disposed += PageDisposed;
                offerPages[data.OfferId] = child;
            }
        }

        #region selectedrowchanged
        public override void OnSelectedRowChanged()
        {
            if (ViewModel == null) return;

            // Both the detail command and the single-sync command need a selected row; with none
            // selected, both are disabled.
            var enabled = ViewModel.SelectedOfferContract != null;

            SetCommandVisibility("OpenOfferDetail", enabled);
            SetCommandVisibility("SyncContract", enabled);
        }
        #endregion

        private void PageDisposed(object sender, System.EventArgs e)
        {
            // The key is looked up by value because the event supplies the window, not the offer
            // id. Windows that are not in the map are ignored.
            if (offerPages.Values.Contains(sender))
            {
                var item = offerPages.Where(p => p.Value == sender).FirstOrDefault();
                offerPages.Remove(item.Key);
            }
        }

        public bool HasSyncFunction
        {
            get => Helper.ValidateEmployeeFunction(EmployeeFunctions.OfferSystem_Syncs_Contracts);
        }

        public override bool OnOpenForm()
        {
            // Both sync commands are shown or hidden from the same employee function check on each
            // open.
            SetCommandVisible("SyncAllContracts", HasSyncFunction);
            SetCommandVisible("SyncContract", HasSyncFunction);
            
            return base.OnOpenForm();
        }
    }
}
