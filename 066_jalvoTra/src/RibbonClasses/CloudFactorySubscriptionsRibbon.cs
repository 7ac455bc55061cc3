/*
 * Handles the ribbon commands for the cloud factory customer subscription list. Each of the three
 * toggle commands flips a flag held on the ribbon, copies it onto the matching property of the
 * open CloudFactoryCustomerSubscriptionListView's view model, and reloads that view's data.
 * OnOpenForm hides the whitelabel toggle unless the whitelabel operator id is 1 and the employee
 * holds the whitelabel-customer function. Because the flags live on the ribbon, they keep their
 * values between commands.
 */
using Events;
using System;
using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using WebOrderModel;
using Telerik.WinControls;
using System.Windows.Forms;

namespace jalvoTra.RibbonClasses
{
    public class CloudFactorySubscriptionsRibbon : RibbonClass, IEventAggregatorHandler, IAutofacRibbon
    {
        private IEventAggregator _eventAggregator = null;
        private ILifetimeScope _dIContainer = null;
        /// <summary>
        /// The three flags start false and drive the filters: on each toggle the view model
        /// property is overwritten from the flag, never read back from it.
        /// </summary>
        private bool includeAllCompanies = false;
        private bool showInactiveLicenses = false;
        private bool showAllWhitelabels = false;

        #region PROPERTIES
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
        #endregion
        #region METHODS

        public override async void OnCommand(MyjalvoTraRibbon command)
        {
            // Commands are compared in lower case, so "ShowAllWhitelabels" matches its case label;
            // any other command is ignored without a message.
            switch (command.Command.ToLower())
            {
                case "includeallcompanies":
                    await IncludeAllCompanies();
                    break;
                case "showinactivelicenses":
                    await ShowInactiveLicenses();
                    break;
                case "showallwhitelabels":
                    await ShowAllWhitelabels();
                    break;
            }

        }

        public override bool OnOpenForm()
        {
            // Either condition alone hides the command, so operator id 2 hides it even when the
            // employee holds the function.
            if (
               jalvoTra.Helper.WLOperatorID != 1 ||
               !jalvoTra.Helper.ValidateEmployeeFunction(EmployeeFunctions.CloudFactorySystem_Customers_Get_Whitelabel)
              ) SetCommandVisibility("ShowAllWhitelabels", false, true);
            return base.OnOpenForm();
        }

        public override void OnSelectedRowChanged()
        {
        }

        private async System.Threading.Tasks.Task IncludeAllCompanies()
        {
            // The flag flips before the view check, so it changes even when another child is
            // active; the next toggle on the list view then sends the flipped-back value.
            includeAllCompanies = !includeAllCompanies;

            var program = RadProgram.MdiChild as CloudFactoryCustomerSubscriptionListView;
            if (program == null)
            {
                return;
            }
            program.ViewModel.ShowAllCustomers = includeAllCompanies;
            // LoadData is awaited only after the property is set, so the reload already uses the
            // new filter value.
            await program.ViewModel.LoadData();
        }

        private async System.Threading.Tasks.Task ShowInactiveLicenses()
        {
            showInactiveLicenses = !showInactiveLicenses;

            var program = RadProgram.MdiChild as CloudFactoryCustomerSubscriptionListView;
            if (program == null)
            {
                return;
            }
            program.ViewModel.ShowInActiveLicenses = showInactiveLicenses;
            await program.ViewModel.LoadData();
        }

        private async System.Threading.Tasks.Task ShowAllWhitelabels()
        {
            showAllWhitelabels = !showAllWhitelabels;

            var program = RadProgram.MdiChild as CloudFactoryCustomerSubscriptionListView;
            if (program == null)
            {
                return;
            }
            program.ViewModel.ShowAllLWhitelabels = showAllWhitelabels;
            await program.ViewModel.LoadData();
        }
        #endregion
    }

}
