/*
 * Shows the customer records for the current operator. When ShowAllCompanies is on and the token
 * manager grants the function, it lists every company; otherwise it lists only the current
 * company's single record. Create, update, close, open and delete each call the customer service
 * and, on success, patch the local collection in place instead of reloading it. On failure they
 * show the service errors through the dialog handler. Every service call runs under the busy
 * indicator, which a finally block clears. A search that arrives before loading finishes is stored
 * and replayed once LoadData completes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Caliburn.Micro;
using CommonDTO;
using Events;
using Authentication;
using Microsoft.Extensions.Configuration;
using VelroRa.Interfaces;
using VelroRa.Interfaces.Services;
using VelroRaSystem.Contracts.Enums;
using Presentations = VelroRa.Presentations;
using Translations;
using WpfControls;
using WpfControls.Layout;
using WPFDialogs.Interfaces;

namespace VelroRa.ViewModels
{
    public class CustomerListViewModel : CommonListViewModel
    {
        private readonly ICustomerService service;
        private readonly IDialogHandler dialogHandler;
        private readonly ITokenManager tokenManager;
        private readonly IUserPhoneService phoneService;
        private Presentations.Customer selectedCustomer;
        /// <summary>
        /// False from the start of LoadData until a load succeeds, and it stays false after a
        /// failed load, so HandleSearch keeps deferring until a later load succeeds.
        /// </summary>
        private bool isLoaded = false;
        /// <summary>
        /// Set by HandleSearch while loading. Nothing in this class clears it, so once set, every
        /// later successful load replays SearchText.
        /// </summary>
        private bool searchAfterLoad = false;
        private ObservableCollection<Presentations.Customer> customers = new ObservableCollection<Presentations.Customer>();
        private List<Presentations.Customer> selectedCustomers = new List<Presentations.Customer>();
        /// <summary>
        /// Read only by LoadData, so toggling it does not reload the list until the next LoadData
        /// call.
        /// </summary>
        private bool showAllCompanies = false;

        public CustomerListViewModel(IConfiguration configuration, IEventAggregator eventAggregator, ICustomerService service, IDialogHandler dialogHandler, ITokenManager tokenManager, IUserPhoneService phoneService)
            : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.tokenManager = tokenManager;
            this.phoneService = phoneService;
        }

        public ObservableCollection<Presentations.Customer> Customers
        {
            get { return customers; }
            set
            {
                if (customers == value)
                    return;

                customers = value;
                // Only replacing the whole collection passes through here. Add and Remove on the
                // existing collection elsewhere in this class do not call SetRowCountText.
                SetRowCountText();
                NotifyOfPropertyChange(() => Customers);
            }
        }

        public List<Presentations.Customer> SelectedCustomers
        {
            get { return selectedCustomers; }
            set
            {
                if (selectedCustomers == value)
                    return;

                selectedCustomers = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedCustomers);
            }
        }

        public Presentations.Customer SelectedCustomer
        {
            get { return selectedCustomer; }
            set
            {
                if (selectedCustomer == value)
                    return;

                selectedCustomer = value;
                // Carries the sender type so listeners can tell which list the selection came
                // from. It is published before the property-change notice, including when the
                // value becomes null.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedCustomer);
            }
        }

        public bool ShowAllCompanies
        {
            get { return showAllCompanies; }
            set
            {
                if (showAllCompanies == value)
                    return;

                showAllCompanies = value;
                NotifyOfPropertyChange(() => ShowAllCompanies);
            }
        }
        public override async Task LoadData()
        {
            try
            {
                // Clearing the flag first makes any search typed during the load wait until the
                // data is present.
                isLoaded = false;
                ShowBusyIndicator = true;
                // Emptying the list up front means a failed load leaves no rows from a previous
                // load.
                Customers = new ObservableCollection<Presentations.Customer>();

                // Both the toggle and the permission are required. If either is missing, only the
                // current company's record is fetched.
                if (ShowAllCompanies && tokenManager.ValidateEmployeeAccessToFunction((int)IdentityFunction.VelroRa_Customers_Get_Other))
                {
                    var response = await service.GetCustomers(WloperatorId);
                    if (!response.Success)
                    {
                        dialogHandler.ShowErrors(Translation.GetTranslation("Load Customers"), response.Errors);
                        return;
                    }

                    // Loaded rows are marked Unchanged so they don't count as pending changes.
                    response.Data.ForEach(customer =>
                    {
                        customer.ObjectState = ObjectState.Unchanged;
                    });

                    Customers = new ObservableCollection<Presentations.Customer>(response.Data);
                }
                else
                {
                    var response = await service.GetCustomer(WloperatorId, CompanyId);
                    if (!response.Success)
                    {
                        // When any error has code 7, the load ends with an empty list and no
                        // dialog. Other errors are shown. Either way isLoaded stays false.
                        if (response.Errors.Any(x => x.ErrorCode == 7)) return;

                        dialogHandler.ShowErrors(Translation.GetTranslation("Load Customers"), response.Errors);
                        return;
                    }

                    response.Data.ObjectState = ObjectState.Unchanged;

                    // The single record is wrapped in a one-element list so the grid binds to the
                    // same collection type in both branches.
                    Customers = new ObservableCollection<Presentations.Customer>(new List<Presentations.Customer> { response.Data });
                }

                isLoaded = true;

                // Runs the search text that HandleSearch stored while isLoaded was false.
                if (searchAfterLoad)
                {
                    HandleSearch(SearchText);
                }
            }
            finally
            {
                // Runs on every exit, including the early error returns, so the indicator never
                // stays on.
                ShowBusyIndicator = false;
            }
        }

        public override void HandleNewEvent()
        {
            CreateCustomer();
        }
        /// <summary>
        /// Declared async void, so callers cannot await it. The guard refuses a second customer for
        /// the current CompanyId, but it only checks rows already loaded. For example, if that
        /// company's row is in the list, no dialog appears and the service is not called.
        /// </summary>
        public async void CreateCustomer()
        {
            if (Customers.Any(x => x.CompanyId == CompanyId))
            {
                dialogHandler.ShowErrors(Translation.GetTranslation("Create Customer"), new WPFDialogs.Presentation.Error("ALREADY_CREATED", Translation.GetTranslation("Company is already a customer")));
                return;
            }

            // Only Yes continues; No and Cancel both abort. The question comes before the busy
            // indicator is turned on.
            var dialogResult = MessageBox.Show(Translation.GetTranslation("Are you sure you want to create customer?"), Translation.GetTranslation("Create Customer"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (dialogResult != DialogResult.Yes) return;
            try
            {
                ShowBusyIndicator = true;
                var response = await service.CreateCustomer(WloperatorId, CompanyId);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Create Customer"), response.Errors);
                    return;
                }
                response.Data.ObjectState = ObjectState.Unchanged;
                // Appends the returned record rather than reloading, so the new row appears at the
                // end.
                Customers.Add(response.Data);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
        public async void UpdateCustomer()
        {
            if (SelectedCustomer == null) return;

            try
            {
                ShowBusyIndicator = true;
                // Uses the selected row's own operator and company ids, not the current ones, so
                // it works on any row in the all-companies view.
                var response = await service.UpdateCustomer(SelectedCustomer.WLOperatorId, SelectedCustomer.CompanyId);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Update Customer"), response.Errors);
                    return;
                }

                // The old row is removed and the service copy is appended, so the updated row
                // moves to the end. SelectedCustomer is not reassigned here.
                Customers.Remove(SelectedCustomer);

                response.Data.ObjectState = ObjectState.Unchanged;
                Customers.Add(response.Data);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
        public async void CloseCustomer()
        {
            if (SelectedCustomer == null) return;

            var dialogResult = MessageBox.Show(Translation.GetTranslation("Are you sure you want to close customer?"), Translation.GetTranslation("Close customer"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (dialogResult != DialogResult.Yes)
            {
                return;
            }
            try
            {
                ShowBusyIndicator = true;
                // The timestamp is captured once and used both for the service call and for the
                // local row, so both hold the same UTC value.
                var closeDate = DateTime.UtcNow;
                var response = await service.SetCloseCustomer(SelectedCustomer.WLOperatorId, SelectedCustomer.CompanyId, closeDate);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Close Customer"), response.Errors);
                    return;
                }
                // The row is patched in place and marked Unchanged so it does not count as a
                // pending edit.
                SelectedCustomer.Closed = closeDate;
                SelectedCustomer.ObjectState = ObjectState.Unchanged;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
        public async void OpenCustomer()
        {
            if (SelectedCustomer == null) return;

            var dialogResult = MessageBox.Show(Translation.GetTranslation("Are you sure you want to open customer?"), Translation.GetTranslation("Open customer"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (dialogResult != DialogResult.Yes)
            {
                return;
            }

            try
            {
                ShowBusyIndicator = true;
                // Passing null as the close date is what reopens the customer, mirroring
                // CloseCustomer.
                var response = await service.SetCloseCustomer(SelectedCustomer.WLOperatorId, SelectedCustomer.CompanyId, null);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Open Customer"), response.Errors);
                    return;
                }
                SelectedCustomer.Closed = null;
                SelectedCustomer.ObjectState = ObjectState.Unchanged;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
        public async void DeleteCustomer()
        {
            if (SelectedCustomer == null) return;

            var dialogResult = MessageBox.Show(Translation.GetTranslation("Are you sure you want to delete customer?"), Translation.GetTranslation("Delete customer"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (dialogResult != DialogResult.Yes)
            {
                return;
            }

            try
            {
                ShowBusyIndicator = true;
                var response = await service.DeleteCustomer(SelectedCustomer.WLOperatorId, SelectedCustomer.CompanyId);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Delete customer"), response.Errors);
                    return;
                }
                // Only the local row is removed. SelectedCustomer is not reassigned in this
                // method.
                Customers.Remove(SelectedCustomer);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
        public override void HandleSearch(string text)
        {
            // Before loading finishes, the text is only stored, and LoadData replays it
            // afterwards.
            if (!isLoaded)
            {
                searchAfterLoad = true;
                SearchText = text;
            }
            else
                base.HandleSearch(text);
        }

        /// <summary>
        /// Syncs phones for the current operator and company, not for the selected row. Success
        /// shows nothing and does not reload the list.
        /// </summary>
        public async Task SyncCustomerPhoneNumbers()
        {
            try
            {
                ShowBusyIndicator = true;
                var response = await phoneService.SyncPhones(WloperatorId, CompanyId);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Sync Phone Numbers"), response.Errors);
                    return;
                }
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
    }
}
