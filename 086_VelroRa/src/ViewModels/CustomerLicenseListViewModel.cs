/*
 * Lists the customer licences of the current operator and lets the user add, edit, delete, upgrade
 * and save them. LoadData fetches the cancellation categories first and then takes one of two
 * paths. With ShowAllCompanies set and access to function 11011 granted, it loads every licence
 * and customer of the operator; otherwise it loads only the current company's customer and
 * licence. Each row carries an ObjectState, and SaveData sends every row not in state Unchanged to
 * the service, then swaps it for the server's copy. CompanyName and CancellationCategoryName are
 * looked up in Customers and CancellationCategories wherever rows arrive or change, so both lists
 * must be filled before rows are shown.
 */
using Authentication;
using Caliburn.Micro;
using CommonDTO;
using Events;
using Microsoft.Extensions.Configuration;
using VelroRa.Interfaces;
using VelroRa.Interfaces.Services;
using VelroRa.Presentations;
using VelroRaSystem.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Layout;
using CommonDTO.Extensions;

namespace VelroRa.ViewModels
{
    public class CustomerLicenseListViewModel : CommonListViewModel
    {
        private readonly ICustomerLicenseService service;
        private readonly IDialogHandler dialogHandler;
        private readonly IVelroRaDialog dialogs;
        private readonly ICustomerService customerService;
        private readonly ILicenseService licenseService;
        private readonly ITokenManager tokenManager;
        private CustomerLicense selectedCustomerLicense;

        /// <summary>
        /// False while LoadData runs and after any load that ends early; HandleSearch defers
        /// searching while it is false.
        /// </summary>
        private bool isLoaded = false;
        /// <summary>
        /// Set by HandleSearch when a search arrives before loading has finished; LoadData checks
        /// it after a successful load and replays SearchText.
        /// </summary>
        private bool searchAfterLoad = false;
        private ObservableCollection<CustomerLicense> customerLicenses = new ObservableCollection<CustomerLicense>();
        private List<CustomerLicense> selectedCustomerLicenses = new List<CustomerLicense>();
        private List<Customer> customers = new List<Customer>();
        private List<CancellationCategoryDTO> cancellationCategories = new List<CancellationCategoryDTO>();
        /// <summary>
        /// Decides which branch LoadData takes; changing it only raises the notification and does
        /// not reload by itself.
        /// </summary>
        private bool showAllCompanies = false;

        public CustomerLicenseListViewModel(
            IConfiguration configuration, 
            IEventAggregator eventAggregator, 
            ICustomerLicenseService service,
            IDialogHandler dialogHandler,
            IVelroRaDialog dialogs,
            ICustomerService customerService,
            ILicenseService licenseService,
            ITokenManager tokenManager)
            : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.dialogs = dialogs;
            this.customerService = customerService;
            this.licenseService = licenseService;
            this.tokenManager = tokenManager;
        }

        public ObservableCollection<CustomerLicense> CustomerLicenses
        {
            get { return customerLicenses; }
            set 
            { 
                // The comparison is by reference, so assigning the same collection instance
                // neither refreshes the row count nor notifies.
                if (customerLicenses == value)
                    return;

                customerLicenses = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => CustomerLicenses);
            }
        }

        public List<CustomerLicense> SelectedCustomerLicenses
        {
            get { return selectedCustomerLicenses; }
            set
            {
                if (selectedCustomerLicenses == value)
                    return;

                selectedCustomerLicenses = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedCustomerLicenses);
            }
        }

        /// <summary>
        /// A real change publishes a SelectionChangedEvent carrying the new row (possibly null) and
        /// this view model's type, before the property notification is raised.
        /// </summary>
        public CustomerLicense SelectedCustomerLicense
        {
            get { return selectedCustomerLicense; }
            set
            {
                if (selectedCustomerLicense == value)
                    return;

                selectedCustomerLicense = value;
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, this.GetType()));
                NotifyOfPropertyChange(() => SelectedCustomerLicense);
            }
        }

        public List<Customer> Customers
        {
            get { return customers; }
            set
            {
                if (customers == value)
                    return;

                customers = value;
                NotifyOfPropertyChange(() => Customers);
            }
        }

        public List<CancellationCategoryDTO> CancellationCategories
        {
            get { return cancellationCategories; }
            set
            {
                if (cancellationCategories == value)
                    return;

                cancellationCategories = value;
                NotifyOfPropertyChange(() => CancellationCategories);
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

        /// <summary>
        /// Every failure shows errors, except the codes 7 and 18 handled in the single company
        /// branch, and returns at once. The busy indicator is cleared in finally, but isLoaded
        /// stays false, so later searches stay deferred.
        /// </summary>
        public override async Task LoadData()
        {
            try
            {
                // Reset first so that a search typed during a reload is held back until the new
                // rows are in place.
                isLoaded = false;
                ShowBusyIndicator = true;
                // Categories come first because both branches below need them to resolve
                // CancellationCategoryName; if this call fails, no licences are loaded.
                var categoriesResponse = await licenseService.GetCancellationCategories(WloperatorId);
                if (!categoriesResponse.Success)
                {
                    dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Load Categories"), categoriesResponse.Errors);
                    return;
                }
                else
                {
                    CancellationCategories = categoriesResponse.Data;
                }

                // Both the flag and the access check must pass; if either fails, only the current
                // company is loaded, even with ShowAllCompanies on.
                if (showAllCompanies && tokenManager.ValidateEmployeeAccessToFunction(11011))
                {
                    var response = await service.GetCustomerLicenses(WloperatorId);
                    if (!response.Success)
                    {
                        dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Load Customer Licenses"), response.Errors);
                        return;
                    }
                    else
                    {
                        var customerResponse = await customerService.GetCustomers(WloperatorId);
                        if (!customerResponse.Success)
                        {
                            dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Load Customers"), customerResponse.Errors);
                            return;
                        }
                        else
                        {
                            Customers = customerResponse.Data;
                            // Names are joined by id; a licence whose CompanyId or
                            // CancellationCategoryId has no match gets a null name rather than an
                            // error.
                            response.Data.ForEach(license =>
                            {
                                license.CompanyName = Customers.Where(x => x.CompanyId == license.CompanyId).FirstOrDefault()?.Name;
                                license.CancellationCategoryName = CancellationCategories.Where(x => x.Id == license.CancellationCategoryId).FirstOrDefault()?.Label;
                                // Marking loaded rows Unchanged keeps SaveData from sending them
                                // back unless they are later edited.
                                license.ObjectState = ObjectState.Unchanged;
                            });

                            CustomerLicenses = new ObservableCollection<CustomerLicense>(response.Data);
                        }
                    }
                }
                else
                {
                    var customerResponse = await customerService.GetCustomer(WloperatorId, CompanyId);
                    if (!customerResponse.Success)
                    {
                        // An error with code 7 ends the load without a dialog, leaving the earlier
                        // Customers and CustomerLicenses in place.
                        if (customerResponse.Errors.Any(x => x.ErrorCode == 7))
                        {
                            return;
                        }
                        else
                        {
                            dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Load Customers"), customerResponse.Errors);
                            return;
                        }
                    }
                    else
                    {
                        // In this branch Customers holds only the current company, so the detail
                        // dialog offers just that one customer.
                        Customers = new List<Customer>() { customerResponse.Data };
                        var response = await service.GetCustomerLicense(WloperatorId, CompanyId);
                        if (!response.Success)
                        {
                            // An error with code 18 also ends quietly; Customers has already been
                            // replaced by the single customer, but CustomerLicenses is not.
                            if (response.Errors.Any(x => x.ErrorCode == 18))
                            {
                                return;
                            }
                            else
                            {
                                dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Load Customer Licenses"), response.Errors);
                                return;
                            }
                        }
                        else
                        {
                            response.Data.CompanyName               = customerResponse.Data.Name;
                            response.Data.CancellationCategoryName  = CancellationCategories.Where(x => x.Id == response.Data.CancellationCategoryId).FirstOrDefault()?.Label;
                            response.Data.ObjectState               = ObjectState.Unchanged;
                            CustomerLicenses = new ObservableCollection<CustomerLicense>() { response.Data };
                        }
                    }
                }

                // Reached only when every call succeeded; the deferred search then runs through
                // HandleSearch, which now goes to the base search.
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
        /// Rows are saved one at a time, and a failing row does not stop the rest. It returns true
        /// when nothing changed or every row succeeded, and false after showing the collected
        /// errors.
        /// </summary>
        public override async Task<bool> SaveData()
        {
            try
            {
                // ToList takes a snapshot because the loop removes and adds items in
                // CustomerLicenses, and changing an ObservableCollection while enumerating it
                // would throw.
                var changedRows = CustomerLicenses.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
                if (changedRows.Count == 0)
                {
                    // Nothing to save returns before the busy indicator is shown.
                    return true;
                }

                ShowBusyIndicator = true;
                var errors = new Dictionary<string, List<ErrorDTO>>();

                foreach (var row in changedRows)
                {
                    ResponseDTO<CustomerLicense> response;

                    // Added goes to create, Deleted to delete by operator and company, and every
                    // other non-Unchanged state goes to update.
                    if (row.ObjectState == ObjectState.Added)
                    {
                        response = await service.CreateCustomerLicenese(row.WLOperatorId, row.CompanyId, row);
                    }
                    else if (row.ObjectState == ObjectState.Deleted)
                    {
                        var deleted = await service.DeleteCustomerLicense(row.WLOperatorId , row.CompanyId);
                        // A delete result carries no licence, so it is wrapped in a
                        // ResponseDTO<CustomerLicense> without Data; the row is then removed and
                        // nothing is added back.
                        response = deleted.Success == false ? new ResponseDTO<CustomerLicense>(deleted.Errors) : new ResponseDTO<CustomerLicense>() { Success = true };
                    }
                    else
                    {
                        response = await service.UpdateCustomerLicenese(row.WLOperatorId, row.CompanyId, row);
                    }

                    if (!response.Success)
                    {
                        // The key is the row Id. New rows start with Id 0, so the errors of
                        // failing new rows in one save are combined under that key.
                        var errorKey = $"{row.Id}";
                        errors.AddErrors(errorKey, response.Errors);
                        // A failed row stays in the list with its state unchanged, so the next
                        // SaveData sends it again.
                        continue;
                    }

                    // The row is replaced rather than updated in place, so a saved row moves to
                    // the end of the collection.
                    CustomerLicenses.Remove(row);

                    if (response.Data != null)
                    {
                        // CompanyName comes from the local row, not from the server response,
                        // which may not fill it.
                        response.Data.CompanyName               = row.CompanyName;
                        response.Data.CancellationCategoryName  = CancellationCategories.Where(x => x.Id == response.Data.CancellationCategoryId).FirstOrDefault()?.Label;
                        response.Data.ObjectState               = ObjectState.Unchanged;
                        CustomerLicenses.Add(response.Data);
                    }
                }

                // By this point the successful rows are already saved and replaced; false only
                // signals that some rows still hold unsaved changes.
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

        public override void HandleNewEvent()
        {
            // The new licence is created for the current operator and company, starting now. It
            // stays in state Added until SaveData creates it on the server.
            var newCustomerLicense = new CustomerLicense()
            {
                Id = 0,
                WLOperatorId = WloperatorId,
                CompanyId = CompanyId,
                StartDate = DateTime.Now,
                ObjectState = ObjectState.Added,
            };
            
            // The dialog gets the loaded Customers and CancellationCategories as its choices, so
            // what it offers depends on which LoadData branch ran.
            var response = dialogs.ShowCustomerLicenseDetail(newCustomerLicense, Customers, CancellationCategories, TelerikTheme, Translations.Translation.GetTranslation("New Customer License"));
            // A null result or any answer other than OK discards the new licence without adding
            // it.
            if (response == null || response.Response != System.Windows.Forms.DialogResult.OK)
                return;

            // Names are resolved from the ids chosen in the dialog, which may differ from the
            // defaults set above.
            response.Data.CompanyName                   = Customers.Where(x => x.CompanyId == response.Data.CompanyId).FirstOrDefault()?.Name;
            response.Data.CancellationCategoryName      = CancellationCategories.Where(x => x.Id == response.Data.CancellationCategoryId).FirstOrDefault()?.Label;
            CustomerLicenses.Add(response.Data);
        }

        /// <summary>
        /// The dialog receives the row itself, so properties and state are copied aside first and
        /// restored on cancel.
        /// </summary>
        public void OpenCustomerLicense(CustomerLicense value)
        {
            // A plain new object serves as the backup that CopyProperties fills from the row.
            CustomerLicense oldValue    = new CustomerLicense();
            var oldState                = value.ObjectState;
            ObjectManipulator.CopyProperties(value, oldValue);

            var titleName = $"{Translations.Translation.GetTranslation("Edit Customer License")}: {value.CompanyName}";
            DialogResult<CustomerLicense> response = dialogs.ShowCustomerLicenseDetail(value, Customers, CancellationCategories, TelerikTheme, titleName);
            if (response == null || response.Response != System.Windows.Forms.DialogResult.OK)
            {
                ObjectManipulator.CopyProperties(oldValue, value);
                // The state is also set back from the saved value after the properties are copied
                // back.
                value.ObjectState = oldState;
                return;
            }

            // After OK, company and category may have changed, so both display names are looked up
            // again.
            value.CompanyName = Customers.Where(x => x.CompanyId == value.CompanyId).FirstOrDefault()?.Name;
            value.CancellationCategoryName = CancellationCategories.Where(x => x.Id == value.CancellationCategoryId).FirstOrDefault()?.Label;
        }

        /// <summary>
        /// Refreshes only the selected row's category name after a category change; without a
        /// selection nothing happens.
        /// </summary>
        internal void CancellationCategoryChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (SelectedCustomerLicense == null)
                return;

            SelectedCustomerLicense.CancellationCategoryName = CancellationCategories.Where(x => x.Id == SelectedCustomerLicense.CancellationCategoryId).FirstOrDefault()?.Label;
        }

        /// <summary>
        /// Upgrades the selected licence on the server and swaps the selected row for the returned
        /// licence, which keeps the old CompanyName and is marked Unchanged.
        /// </summary>
        public async Task UpgradeTrialLicense ()
        {
            if (SelectedCustomerLicense == null)
                return;

            try
            {
                ShowBusyIndicator = true;
                var response = await service.UpgradeTrialLicense(SelectedCustomerLicense.WLOperatorId, SelectedCustomerLicense.CompanyId);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Upgrade Trial License"), response.Errors);
                    return;
                }

                response.Data.CompanyName   = SelectedCustomerLicense.CompanyName;
                response.Data.ObjectState   = ObjectState.Unchanged;
                // SelectedCustomerLicense still points at the old row here, so that row is
                // removed; the upgraded one goes to the end of the list.
                CustomerLicenses.Remove(SelectedCustomerLicense);
                CustomerLicenses.Add(response.Data);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Before loading finishes, the text is only stored and flagged; LoadData calls this again
        /// once isLoaded is true, and the call then reaches the base search.
        /// </summary>
        public override void HandleSearch(string text)
        {
            if (!isLoaded)
            {
                searchAfterLoad = true;
                SearchText = text;
            }
            else
            {
                base.HandleSearch(text);
            }
        }
    }
}
