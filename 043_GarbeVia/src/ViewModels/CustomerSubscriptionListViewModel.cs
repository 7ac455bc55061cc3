/*
 * Loads customer subscriptions into a grid collection and tracks which rows are selected. LoadData
 * picks one of three service queries from the ShowAllLWhitelabels and ShowAllCustomers flags, with
 * the whitelabel flag taking precedence, and passes ShowInActiveLicenses to each. After a
 * successful load, each row gets translated status, billing term and recursion term texts, and a
 * search typed before loading finished is run. Selecting a row publishes a SelectionChangedEvent
 * through the event aggregator, and opening a row shows a read-only detail dialog.
 */
using GarbeVia.Interfaces;
using GarbeVia.Interfaces.Services;
using GarbeVia.Presentations;
using CommonDTO;
using FilterTool;
using FilterTool.Models;
using Telerik.Windows.Controls.Data.DataFilter;
using Caliburn.Micro;
using Events;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Layout;
using WpfControls.Models;
using WpfControls.Presentations;
using Telerik.Windows.Controls;
using static FilterTool.Models.FilterValue;
using SelectionChangedEventArgs = System.Windows.Controls.SelectionChangedEventArgs;
using GarbeVia.Models;

namespace GarbeVia.ViewModels
{
    public class CustomerSubscriptionListViewModel : CommonListViewModel
    {
        #region Declarations 
        private readonly ICustomerService service; //for crud data into api 
        private readonly IDialogHandler dialogHandler; //for general warning or error messages
        private readonly IBraraLiaDialog dialog; //for loading dialog views

        private CustomerSubscription selectedCustomerSubscription;// holds the selected line off the grid

        /// <summary>
        /// False while a load is running and until the first successful one; HandleSearch checks it
        /// to decide whether to search now or later.
        /// </summary>
        private bool isLoaded = false;
        /// <summary>
        /// Set when a search arrives before loading finishes, so LoadData runs that search once the
        /// rows are in.
        /// </summary>
        private bool searchAfterLoad = false;

        private ObservableCollection<CustomerSubscription> customerSubscriptions = new ObservableCollection<CustomerSubscription>(); //holds all the line in the grid
        private List<CustomerSubscription> selectedCustomerSubscriptions = new List<CustomerSubscription>(); //holds all the selected line off the grid
        /// <summary>
        /// Together with showAllWhitelabels, decides how wide the LoadData query is: whitelabel
        /// first, then all customers, else the current company only.
        /// </summary>
        private bool showAllCustomers = false;
        private bool showInActiveLicenses = false;
        private bool showAllWhitelabels = false;
        #endregion


        #region Constructors    
        public CustomerSubscriptionListViewModel(IConfiguration configuration, IEventAggregator eventAggregator, 
            ICustomerService service, IDialogHandler dialogHandler, IBraraLiaDialog dialog)
            : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.dialog = dialog;

        }
        #endregion

        #region Properties 
        /// <summary>
        /// Assigning a new collection refreshes the row count text; assigning the same instance
        /// again is ignored by the reference check.
        /// </summary>
        public ObservableCollection<CustomerSubscription> CustomerSubscriptions
        {
            set
            {
                if (customerSubscriptions == value) return;
                customerSubscriptions = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => CustomerSubscriptions);
            }
            get
            {
                return customerSubscriptions;
            }

        }
        public List<CustomerSubscription> SelectedCustomerSubscriptions
        {
            set
            {
                if (selectedCustomerSubscriptions == value) return;
                selectedCustomerSubscriptions = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedCustomerSubscriptions);
            }
            get
            {
                return selectedCustomerSubscriptions;
            }

        }
        /// <summary>
        /// The SelectionChangedEvent is published before the property change notification, and it
        /// carries this view model's runtime type along with the selected row.
        /// </summary>
        public CustomerSubscription SelectedCustomerSubscription
        {
            set
            {

                if (selectedCustomerSubscription == value) return;
                selectedCustomerSubscription = value;
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedCustomerSubscription);
            }
            get
            {
                return selectedCustomerSubscription;
            }

        }
        public bool ShowAllCustomers
        {
            set
            {
                if (showAllCustomers == value) return;
                showAllCustomers = value;
                NotifyOfPropertyChange(() => ShowAllCustomers);
            }
            get
            {
                return showAllCustomers;
            }

        }
        public bool ShowInActiveLicenses
        {
            set
            {
                if (showInActiveLicenses == value) return;
                showInActiveLicenses = value;
                NotifyOfPropertyChange(() => ShowInActiveLicenses);
            }
            get
            {
                return showInActiveLicenses;
            }
        }
        public bool ShowAllLWhitelabels
        {
            set
            {
                if (showAllWhitelabels == value) return;
                showAllWhitelabels = value;
                NotifyOfPropertyChange(() => ShowAllLWhitelabels);
            }
            get
            {
                return showAllWhitelabels;
            }
        }
        #endregion

        #region Common Methods 
        public override async Task LoadData()
        {
            try
            {
                // Reset first, so a search that arrives while the service call is awaited is held
                // instead of filtering an outdated list.
                isLoaded = false;
                ShowBusyIndicator = true;

                ResponseDTO<List<CustomerSubscription>> response;

                // If both ShowAllLWhitelabels and ShowAllCustomers are true, this first branch
                // wins and no operator or company Id is sent.
                if (ShowAllLWhitelabels)
                {
                    response = await service.GetCustomerSubscriptions(ShowInActiveLicenses);
                }
                else if (ShowAllCustomers)
                {
                    response = await service.GetCustomerSubscriptions(WloperatorId, ShowInActiveLicenses);
                }
                else
                {
                    response = await service.GetCustomerSubscriptions(WloperatorId, CompanyId, ShowInActiveLicenses);
                }

                // On failure the errors are shown and the grid keeps its old rows; isLoaded stays
                // false, so later searches keep being held.
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Load Customer Subscriptions"), response.Errors);
                    return;
                }

                // Replaced through the property setter so the row count text is refreshed for the
                // new rows.
                CustomerSubscriptions = new ObservableCollection<CustomerSubscription>(response.Data);

                // Must run after the assignment, because TranslateRows walks the
                // CustomerSubscriptions property.
                TranslateRows();
                isLoaded = true;

                if (searchAfterLoad)
                {
                    HandleSearch(SearchText);
                }
            }
            finally
            {
                // Runs on success, on the early return after an error, and on an exception, so the
                // busy indicator is always cleared.
                ShowBusyIndicator = false;
            }
        }
        private void TranslateRows()
        {
            foreach (var customerSubscription in CustomerSubscriptions)
            {
                // A null source value stays null; if GetTranslation returns null the raw value is
                // used instead, so a status with no translation is shown as it is.
                customerSubscription.TranslatedStatus = (customerSubscription.Status != null ? Translations.Translation.GetTranslation(customerSubscription.Status) : null) ?? customerSubscription.Status;
                customerSubscription.TranslatedBillingTerm = (customerSubscription.BillingTerm != null ? Translations.Translation.GetTranslation(customerSubscription.BillingTerm) : null) ?? customerSubscription.BillingTerm;
                customerSubscription.TranslatedRecursionTerm = (customerSubscription.RecursionTerm != null ? Translations.Translation.GetTranslation(customerSubscription.RecursionTerm) : null) ?? customerSubscription.RecursionTerm;
            }
        }
        /// <summary>
        /// The base translation runs first, then the derived row texts are refreshed so the grid
        /// follows the current translation.
        /// </summary>
        public override void Translate()
        {
            base.Translate();
            TranslateRows();
        }
        public void OpenCustomerSubscription(CustomerSubscription value)
        {
            // The header is the translated label, a colon and the subscription Id, for example the
            // label followed by ": 12345".
            string header = Translations.Translation.GetTranslation("Customer Subscription") + ": " + value.SubscriptionId;
            dialog.ShowCustomerSubscriptionDetail(value, TelerikTheme, header);
        }

        //handle search after all data is loaded
        public override void HandleSearch(string text)
        {
            // Before the first successful load only the text is stored; LoadData runs the search
            // with SearchText once the rows are loaded.
            if (!isLoaded)
            {
                searchAfterLoad = true;
                SearchText = text;
                return;
            }

            base.HandleSearch(text);
        }
        #endregion
    }
}
