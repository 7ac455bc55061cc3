/*
 * Dialog view model that applies one set of edits to a whole group of SIP extensions. Show fills
 * the lists and defaults, then blocks in the window manager until Ok or Cancel stores a response,
 * which Show returns. Each editable value pairs with a flag that its setter raises. ApplyChanges
 * copies only flagged values, or a non-null NoShow, onto every extension and saves each one
 * through the service in turn. Customer and AccountNumber start at the company id without raising
 * their flags.
 */
using Authentication;
using Caliburn.Micro;
using elbeLix;
using SIPExtensionSystem.Interfaces.Services;
using SIPExtensionSystem.Presentation;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using Telerik.Windows.Controls;
using WpfControls;
using WpfControls.Layout;
using WPFDialogs;
using WPFDialogs.DialogResults;
using CommonDTO;
using static Translations.Translation;
using Screen = Caliburn.Micro.Screen;
using DialogResult = System.Windows.Forms.DialogResult;

namespace SIPExtensionSystem.ViewModels.Dialogs
{
    public class SIPExtensionGroupUpdateViewModel : Screen
    {
        #region Dependency Injections

        private readonly ISIPExtensionSystemService sipExtensionservice;
        private readonly IWindowManager windowManager;

        #endregion

        #region Private

        /// <summary>
        /// Set only by Ok or Cancel and read by Show after the dialog closes; Show clears it first
        /// so a result from an earlier showing is not returned.
        /// </summary>
        private DialogResult<List<SIPExtension>> response;
        private bool showBusyIndicator;
        /// <summary>
        /// Each value field below pairs with a set flag. The flag, not the value, decides whether
        /// ApplyChanges writes it, so a value chosen on purpose is written even if it matches the
        /// default.
        /// </summary>
        private int customer;
        private bool setCustomer;
        private int? accountNumber;
        private bool setAccountNumber;
        private int? stateId;
        private bool setStateId;
        private DateTime? startDate;
        private bool setStartDate;
        private DateTime? closed;
        private bool setClosed;
        /// <summary>
        /// Tri-state with no separate flag: null leaves each extension's NoShow as is, while true
        /// or false is written to all of them.
        /// </summary>
        private bool? noShow;

        #endregion

        #region Public

        public List<KeyValuePair<int?, string>> SIPExtensionStates { get; private set; }
        public List<Company> Companies { get; private set; }
        /// <summary>
        /// Holds the full company list as passed to Show, while Companies holds a copy without its
        /// first entry.
        /// </summary>
        public List<Company> AccountNumbers { get; private set; }
        public int CompanyId { get; private set; }
        public int WLOperatorId { get; private set; }

        private Theme? telerikTheme = null;
        public virtual Theme? TelerikTheme
        {
            get => telerikTheme;
            set
            {
                if (telerikTheme == value) return;

                telerikTheme = value;
                // A null theme leaves ThemeColor at its last value; otherwise the label colour is
                // derived from the theme's name.
                if (value != null)
                {
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString()!);
                }
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        private string themeColor = WpfHelperMethods.GetLabelColor("");
        public string ThemeColor
        {
            get => themeColor;
            set
            {
                if (themeColor == value) return;

                themeColor = value;
                NotifyOfPropertyChange(() => ThemeColor);
            }
        }

        public bool ShowBusyIndicator
        {
            get => showBusyIndicator;
            set
            {
                if (showBusyIndicator == value) return;
                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }

        public int Customer
        { 
            get => customer; 
            set 
            {
                // Changing the customer marks it for ApplyChanges; setting the same value again
                // neither flags nor notifies.
                if (customer == value) return;
                customer = value;
                SetCustomer = true;
                NotifyOfPropertyChange(() => Customer);
            } 
        }

        public bool SetCustomer
        {
            get => setCustomer;
            set
            {
                if (setCustomer == value) return;
                setCustomer = value;
                NotifyOfPropertyChange(() => SetCustomer);
            }
        }

        public int? AccountNumber
        { 
            get => accountNumber; 
            set 
            {
                if (accountNumber == value) return;
                // Only a non-null value is stored and marks the field for ApplyChanges; null
                // leaves the account number and its flag as they were, since Customer is given its
                // own current value and returns at once.
                if (value == null)
                {
                    Customer = customer;
                }
                else
                {
                    accountNumber = value;
                    SetAccountNumber = true;
                    NotifyOfPropertyChange(() => AccountNumber);
                }
            }
        }

        public bool SetAccountNumber
        {
            get => setAccountNumber;
            set
            {
                if (SetAccountNumber == value) return;
                setAccountNumber = value;
                NotifyOfPropertyChange(() => SetAccountNumber);
            }
        }

        public int? StateId
        { 
            get => stateId; 
            set 
            {
                // Same pattern for StateId, StartDate and Closed: a change raises the matching
                // flag, so clearing a value back to null after a change still counts and writes
                // null to every extension.
                if (stateId == value) return;
                stateId = value;
                SetStateId = true;
                NotifyOfPropertyChange(() => StateId);
            } 
        }

        public bool SetStateId
        {
            get => setStateId;
            set
            {
                if (setStateId == value) return;
                setStateId = value;
                NotifyOfPropertyChange(() => SetStateId);
            }
        }

        public DateTime? StartDate
        { 
            get => startDate; 
            set 
            {
                if (startDate == value) return;
                startDate = value;
                SetStartDate = true;
                NotifyOfPropertyChange(() => StartDate);
            } 
        }

        public bool SetStartDate
        {
            get => setStartDate;
            set
            {
                if (setStartDate == value) return;
                setStartDate = value;
                NotifyOfPropertyChange(() => SetStartDate);
            }
        }
        public DateTime? Closed
        { 
            get => closed; 
            set 
            {
                if (closed == value) return;
                closed = value;
                SetClosed = true;
                NotifyOfPropertyChange(() => Closed);
            } 
        }

        public bool SetClosed
        {
            get => setClosed;
            set
            {
                if (setClosed == value) return;
                setClosed = value;
                NotifyOfPropertyChange(() => SetClosed);
            }
        }

        public bool? NoShow
        { 
            get => noShow; 
            set 
            {
                if (noShow == value) return;
                noShow = value;
                NotifyOfPropertyChange(() => NoShow);
            } 
        }

        private List<SIPExtension>? sipExtensions;
        public List<SIPExtension>? SIPExtensions
        {
            get => sipExtensions;
            set
            {
                if (sipExtensions == value) return;
                sipExtensions = value;
                NotifyOfPropertyChange(() => SIPExtensions);
            }
        }

        #endregion 

        #region Constructors

        public SIPExtensionGroupUpdateViewModel(ISIPExtensionSystemService sipExtensionservice, IWindowManager windowManager)
        {
            this.sipExtensionservice = sipExtensionservice;
            this.windowManager = windowManager;
        }

        #endregion

        #region Themes and Translations

        public ITranslateView? TranslateView { get; set; }

        public void TranslateNow()
        {
            TranslateView?.TranslateNow();
        }

        #endregion

        #region Private methods

        private async Task ApplyChanges()
        {
            // Needs SIPExtensions to be non-null, which Show provides. Extensions are saved one at
            // a time, so if an update throws, those before it have already passed through
            // UpdateSIPExtension, the failing one is changed in memory only, and later ones are
            // untouched.
            foreach (var sipExtension in SIPExtensions!)
            {
                // Example: if only StateId was changed to 3, each extension gets StateId 3 and
                // keeps its own Company, AccountNumber, dates and, with NoShow null, its NoShow.
                sipExtension.Company = setCustomer ? Customer : sipExtension.Company;
                sipExtension.AccountNumber = SetAccountNumber ? AccountNumber : sipExtension.AccountNumber;
                sipExtension.StateId = setStateId ? StateId : sipExtension.StateId;
                sipExtension.StartDate = setStartDate ? StartDate : sipExtension.StartDate;
                sipExtension.Closed = setClosed ? Closed : sipExtension.Closed;
                sipExtension.NoShow = noShow != null ? noShow.Value : sipExtension.NoShow;

                await sipExtensionservice.UpdateSIPExtension(sipExtension);
            }
        }

        /// <summary>
        /// Joins the messages one per line, so "A" and "B" become "A", a newline, then "B"; an
        /// empty list still shows a box with no text.
        /// </summary>
        private void ShowErrorMessageDialog(List<ErrorDTO> errors)
        {
            string errorMessages = "";
            foreach (var x in errors)
            {
                // Testing for existing text rather than position means an empty first message adds
                // no leading newline.
                if (errorMessages != "")
                {
                    errorMessages += Environment.NewLine;
                }
                errorMessages += x.Message;
            }
            System.Windows.MessageBox.Show(errorMessages, "Error messages");
        }

        #endregion

        #region Command methods

        /// <summary>
        /// On failure the error is shown, no response is stored and the dialog stays open, so the
        /// user can retry or cancel; only a full pass stores OK with the edited list and closes.
        /// </summary>
        public async void Ok()
        {
            try
            {
                await ApplyChanges();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, "Error messages");
                return;
            }
            response = new DialogResult<List<SIPExtension>>(DialogResult.OK, SIPExtensions!);            
            TryClose();
        }

        public void Cancel()
        {
            // A cancelled result carries no list, and no further changes are applied to the
            // extensions.
            response = new DialogResult<List<SIPExtension>>(DialogResult.Cancel, null);            
            TryClose();
        }
        #endregion

        #region Public methods
        public DialogResult<List<SIPExtension>> Show(
            List<SIPExtension> sipExtensions, 
            List<KeyValuePair<int?, string>> sipExtensionStates, 
            List<Company> companies,
            int companyId,
            int wlOperatorId,
            Theme telerikTheme,
            string? title = null
            )
        {
            // Window settings go in a dynamic property bag that is handed to the window manager
            // with this view model.
            dynamic windowDexpandoObject = new ExpandoObject();

            // Size, style
            windowDexpandoObject.WindowStyle = WindowStyle.ThreeDBorderWindow;
            windowDexpandoObject.ShowInTaskbar = true;
            windowDexpandoObject.WindowState = WindowState.Normal;
            windowDexpandoObject.ResizeMode = ResizeMode.NoResize;
            windowDexpandoObject.Title = $"{GetTranslation("Extensions")} {GetTranslation("Group Update")}";

            TelerikTheme = telerikTheme;

            // Writing the backing field skips change notification; the view is not shown yet.
            this.sipExtensions = sipExtensions;
            SIPExtensionStates = sipExtensionStates;
            Companies = new List<Company>(companies);
            // Removes the first entry from the copy only and throws if companies is empty.
            // Example: [A, B, C] gives Companies [B, C] and AccountNumbers [A, B, C].
            Companies.RemoveAt(0);
            AccountNumbers = companies;
            CompanyId = companyId;
            WLOperatorId = wlOperatorId;
            // Backing fields are set directly so these defaults raise neither SetCustomer nor
            // SetAccountNumber; going through the setters would make ApplyChanges overwrite every
            // extension's company and account number.
            customer = companyId;
            accountNumber = companyId;
            response = null;

            // Blocks until the window closes; response is whatever Ok or Cancel stored. If the
            // window is closed another way, response keeps the null it was given above.
            windowManager.ShowDialog(this, null, windowDexpandoObject);
            return response;
        }
        #endregion
    }
}
