/*
 * Ribbon handler for the customer license list. One command flips whether all companies are shown
 * and reloads the list; the other upgrades the selected trial license. Command names are
 * lower-cased before matching, so any casing of the two names works. The upgrade command is
 * enabled only when the selected license is a trial, and after an upgrade the row-selection logic
 * reruns to recompute that state.
 */
using Autofac;
using Events;
using System.Threading.Tasks;
using WebOrderModel;
using WpfControls;

namespace jalvoTra.RibbonClasses
{
    internal class VelroRaCustomerLicenseRibbon : RibbonClass, IEventAggregatorHandler, IAutofacRibbon
    {
        private Caliburn.Micro.IEventAggregator _eventAggregator = null;
        public Caliburn.Micro.IEventAggregator EventAggregator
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
        /// Kept in the ribbon and copied to the view model on each toggle; it starts false, so the
        /// first toggle shows all companies.
        /// </summary>
        private bool includeAllCompanies = false;


        public override async void OnCommand(MyjalvoTraRibbon command)
        {
            // ToLower makes matching case-insensitive, so UpgradeTrialLicense and
            // upgradetriallicense both reach the same case.
            switch (command.Command.ToLower())
            {
                case "includeallcompanies":
                    await IncludeAllCompanies();
                    break;
                case "upgradetriallicense":
                    await UpgradeTrialLicense();
                    break;
            }
        }

        #region selectedrowchanged
        public override void OnSelectedRowChanged()
        {

            if (RadProgram.MdiChild is not VelroRaCustomerLicenseListView childControl) return;

            if(childControl.ViewModel.SelectedCustomerLicense == null)
            {
                // No selection disables upgrade. Otherwise the command follows the selected
                // license's IsTrial: a trial row enables it and a non-trial row disables it.
                this.SetCommandVisibility("UpgradeTrialLicense", false);
            }
            else this.SetCommandVisibility("UpgradeTrialLicense", childControl.ViewModel.SelectedCustomerLicense.IsTrial);
        }
        #endregion

        private async System.Threading.Tasks.Task IncludeAllCompanies()
        {
            // Flipped before the view check, so the flag changes even when the license list is not
            // active.
            includeAllCompanies = !includeAllCompanies;

            if (RadProgram.MdiChild is not VelroRaCustomerLicenseListView view) return;
            view.ViewModel.ShowAllCompanies = includeAllCompanies;
            await view.ViewModel.LoadData();
        }

        private async System.Threading.Tasks.Task UpgradeTrialLicense()
        {
            if (RadProgram.MdiChild is not VelroRaCustomerLicenseListView view) return;
            try
            {
                this.SetCommandVisibility("UpgradeTrialLicense", false);
                await view.ViewModel.UpgradeTrialLicense();
            }
            finally
            {
                // Instead of re-enabling the button unconditionally, its state is recalculated
                // from the current selection. If the selected license is no longer a trial, the
                // button stays disabled.
                this.OnSelectedRowChanged();
            }
        }
    }
}
