/*
 * Drives a modal dialog for viewing or editing one customer license, bound through property-change
 * notifications. Show seeds the bindable state, builds the window settings as an ExpandoObject,
 * creates the Ok and Cancel commands and blocks in ShowDialog. While the dialog is open, Ok or
 * Cancel writes the shared response field and closes the screen. Show then returns that field.
 * Show must run before the commands are usable, because they are created there.
 */
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;
using WpfControls.Commands;
using WpfControls.Events;
using WpfControls.Layout;
using System.Collections.Generic;
using System.Windows;
using WpfControls.ViewModels.Detail;
using WpfControls.WpfCustomControls;
using WPFDialogs.DialogResults;
using DialogResult = System.Windows.Forms.DialogResult;
using System.Windows.Input;
using System.Windows.Forms;
using VelroRa.Presentations;
using VelroRaSystem.Contracts.DTOs;

namespace VelroRa.ViewModels.Dialogs
{
    public class CustomerLicenseDetailViewModel : Caliburn.Micro.Screen
    {
        #region Constructor
        public CustomerLicenseDetailViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            eventHandler = eventAggregator;
            eventHandler.Subscribe(this);
            this.windowManager = windowManager;
        }
        #endregion

        #region Public properties
        public ITranslateView TranslateView { get; set; }
        public bool ShowBusyIndicator
        {
            get { return showBusyIndicator; }
            set
            {
                // Every setter in this class skips equal values, so change notifications fire only
                // on a real change.
                if (showBusyIndicator == value)
                    return;

                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }
        public virtual Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                if (telerikTheme == value)
                    return;

                telerikTheme = value;
                // A null theme keeps the previous ThemeColor. Only a non-null theme derives a new
                // color from its name.
                if (value != null)
                {
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }
        public string ThemeColor
        {
            get { return themeColor; }
            set {
                if (themeColor == value)
                    return;
                themeColor = value;
                NotifyOfPropertyChange(() => ThemeColor);
            }
        }
        public CustomerLicense SelectedCustomerLicense
        {
            get
            {
                return selectedCustomerLicense;
            }
            set
            {
                if (selectedCustomerLicense == value)
                    return;
                    selectedCustomerLicense = value;
                    NotifyOfPropertyChange(() => SelectedCustomerLicense);
            }
        }
        public CustomerLicenseListViewModel ListViewModel
        {
            get
            {
                return listViewModel;
            }
            set
            {
                // Unlike the other setters, this one raises no change notification, so bindings
                // are not refreshed when it changes.
                if (listViewModel == value)
                    return;
                listViewModel = value;
            }
        }

        public List<Customer> Customers
        {
            get { return customers; }
            set
            {
                // The check compares references, so items added to or removed from the same list
                // instance raise no notification.
                if (value == customers)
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
                if (value == cancellationCategories)
                    return;

                cancellationCategories = value;
                NotifyOfPropertyChange(() => CancellationCategories);
            }
        }

        public int GridColumnOneWidth
        {
            get { return gridColumnOneWidth;}
            set
            {
                if (value == gridColumnOneWidth)
                    return;

                gridColumnOneWidth = value;
                NotifyOfPropertyChange(() => GridColumnOneWidth);
            }
        }
        public bool ShowButtons
        {
            get { return showButtons; }
            set
            {
                if (value == showButtons)
                    return;

                showButtons = value;
                NotifyOfPropertyChange(() => ShowButtons);
            }
        }
        /// <summary>
        /// A true value of the customerReadOnly field means the customer can be picked. Show sets
        /// it true only for licenses in the Added state.
        /// </summary>
        public bool CanSelectCustomer
        {
            get { return customerReadOnly; }
            set
            {
                if (value == customerReadOnly)
                    return;

                customerReadOnly = value;
                NotifyOfPropertyChange(() => CanSelectCustomer);
            }
        }
        #endregion

        #region Public actions
        public void Ok()
        {
            // Show reads this result after ShowDialog returns. TryClose(true) closes the screen
            // with a positive outcome.
            response = new DialogResult<CustomerLicense>(DialogResult.OK, SelectedCustomerLicense);
            TryClose(true);
        }
        public void Cancel()
        {
            // The Cancel result still carries the current license object, so callers must check
            // the result code rather than its payload.
            response = new DialogResult<CustomerLicense>(DialogResult.Cancel, SelectedCustomerLicense);
            TryClose(null);
        }
        public void DisposeView()
        {
            // This writes the field directly, so no SelectedCustomerLicense notification is
            // raised. Response is left untouched.
            selectedCustomerLicense = null;
            TryClose(null);
        }

        public void TranslateNow()
        {
            // Without a TranslateView this is a no-op.
            if (TranslateView == null)
                return;

            TranslateView.TranslateNow();
        }
        #endregion

        #region Commands        
        /// <summary>
        /// Null until Show has run, because both commands are created there.
        /// </summary>
        public SimpleDelegateCommand CancelCommand
        {
            get { return cancelCommand; }
        }
        public SimpleDelegateCommand OkCommand
        {
            get { return okCommand; }
        }
        #endregion

        #region Show
        public DialogResult<CustomerLicense> Show(CustomerLicense value, List<Customer> customers, List<CancellationCategoryDTO> cancellationCategories, Theme telerikTheme, string title)
        {
           
            // Value must be non-null, since its ObjectState is read below. Writing the field
            // directly skips the change notification that the property would raise.
            selectedCustomerLicense = value;
            ShowButtons = true;
            // Replaces the field's default of 130 for the dialog.
            GridColumnOneWidth = 186;
            Customers = customers;
            CancellationCategories = cancellationCategories;
            // For example, a newly added license gives true, so a customer can be chosen. A
            // license in any other state gives false, which locks the customer.
            CanSelectCustomer = (value.ObjectState == ObjectState.Added);
            TelerikTheme = telerikTheme;
            // This runs after TelerikTheme is set, so it replaces any color that the theme setter
            // derived.
            ThemeColor = WpfHelperMethods.GetLabelColor("");
            // The dynamic object is passed to ShowDialog as the window settings, and each property
            // set here is applied to the created window.
            dynamic window = new System.Dynamic.ExpandoObject();
            window.WindowStyle = WindowStyle.ThreeDBorderWindow;
            window.ShowInTaskbar = true;
            window.Title = title;
            window.WindowState = WindowState.Normal;
            window.ResizeMode = ResizeMode.NoResize;
            window.MinWidth = 300;
            window.MaxWidth = 600;
            window.MaxHeight = 750;

            // Escape triggers Cancel and Ctrl+S triggers Ok. New command instances are created on
            // every Show call.
            cancelCommand = new SimpleDelegateCommand(x => Cancel()) { GestureKey = Key.Escape };
            okCommand = new SimpleDelegateCommand(x => Ok()) { GestureKey = Key.S, GestureModifier = ModifierKeys.Control };

            // Clears any result left from an earlier Show call on this instance, so a stale result
            // cannot be returned.
            response = null;
            // This is modal, so execution waits here until the window closes.
            windowManager.ShowDialog(this, null, window);

            // Read only after ShowDialog returns. If the window closes without Ok or Cancel
            // (title-bar close or DisposeView), response is not set here, so it holds null.
            return response;
        }
        #endregion

        #region Private properties
        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;
        /// <summary>
        /// Written by Ok and Cancel and read by Show after the dialog closes.
        /// </summary>
        private DialogResult<CustomerLicense> response;
        private bool showBusyIndicator;
        private CustomerLicense selectedCustomerLicense;
        private CustomerLicenseListViewModel listViewModel;
        private SimpleDelegateCommand cancelCommand;
        private SimpleDelegateCommand okCommand;
        private Theme telerikTheme = null;
        private string themeColor = WpfHelperMethods.GetLabelColor("");
        private List<Customer> customers = new List<Customer>();
        private List<CancellationCategoryDTO> cancellationCategories = new List<CancellationCategoryDTO>();
        /// <summary>
        /// Default used only until Show sets the width to 186.
        /// </summary>
        private int gridColumnOneWidth = 130;
        /// <summary>
        /// Buttons stay hidden until Show turns them on.
        /// </summary>
        private bool showButtons = false;
        private bool customerReadOnly = true;
        #endregion
    }
}
