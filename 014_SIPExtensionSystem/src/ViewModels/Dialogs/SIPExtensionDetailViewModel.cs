/*
 * View model for a modal dialog that edits one SIPExtension. Show loads the lookup lists and theme
 * into bound properties and hides the validation messages. It then builds the Ok and Cancel
 * commands and blocks in the window manager until the dialog closes. Ok closes the dialog only
 * when ValidateProperties passes, while Cancel always closes it. Each stores its outcome in
 * response, which Show returns after ShowDialog comes back. The result carries the same
 * SIPExtension object passed to Show, with any edits made to it.
 */
using Authentication;
using Caliburn.Micro;
using elbeLix;
using SIPExtensionSystem.Models;
using SIPExtensionSystem.Presentation;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Translations;
using WpfControls;
using WpfControls.Commands;
using WpfControls.Layout;
using Application = System.Windows.Application;
using DialogResult = System.Windows.Forms.DialogResult;
using DialogResults = WPFDialogs.DialogResults;
using MessageBox = System.Windows.Forms.MessageBox;
using Screen = Caliburn.Micro.Screen;

namespace SIPExtensionSystem.ViewModels.Dialogs
{
    public class SIPExtensionDetailViewModel : Screen
    {
        /// <summary>
        /// Registers this instance with the event aggregator as soon as it is built. It keeps the
        /// window manager for Show and the token manager for the access check in
        /// IsInvoiceDateReadOnly.
        /// </summary>
        public SIPExtensionDetailViewModel(IEventAggregator eventAggregator, 
                                   IWindowManager windowManager,
                                   ITokenManager tokenManager)
        {
            eventHandler = eventAggregator;
            eventHandler.Subscribe(this);
            this.windowManager = windowManager;
            this.tokenManager = tokenManager;
        }

        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;
        private readonly ITokenManager tokenManager;

        /// <summary>
        /// Outcome of the current showing. Show resets it to null, Ok and Cancel replace it, and
        /// Show returns it once the modal window closes.
        /// </summary>
        private DialogResults.DialogResult<SIPExtension> response;
        private Theme telerikTheme = null;
        /// <summary>
        /// Starts as the label color for an empty theme name; the TelerikTheme setter replaces it
        /// when a non-null theme is set.
        /// </summary>
        private string themeColor = WpfHelperMethods.GetLabelColor("");

        private bool showBusyIndicator;
        private SIPExtension selectedSIPExtension;
        private SIPExtensionListViewModel listViewModel;
        /// <summary>
        /// Default first-column width; Show raises it to 186.
        /// </summary>
        private int gridColumnOneWidth = 130;
        private bool showButtons = false;

        /// <summary>
        /// The lookup lists start empty, so bindings read an empty list rather than null until Show
        /// supplies the real ones.
        /// </summary>
        private List<KeyValuePair<int?, string>> employees = new List<KeyValuePair<int?, string>>();
        private List<KeyValuePair<int?, string>> mobiles = new List<KeyValuePair<int?, string>>();
        private List<KeyValuePair<int?, string>> sipExtensionStates = new List<KeyValuePair<int?, string>>();
        private List<Company> companies = new List<Company>();
        private List<KeyValuePair<string, string>> phoneTypes = new List<KeyValuePair<string, string>>();

        private SimpleDelegateCommand cancelCommand;
        private SimpleDelegateCommand okCommand;

        public string NatMessage { get; private set; }
        public string EmailMessage { get; private set; }

        public string StateMessage { get; private set; }
        public bool ShowBusyIndicator
        {
            get { return showBusyIndicator; }
            set
            {
                // Each setter here returns early on an equal value, so no redundant change
                // notification is raised.
                if (showBusyIndicator == value)
                    return;

                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }

        public ITranslateView TranslateView { get; set; }

        public virtual Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                if (telerikTheme == value)
                    return;

                telerikTheme = value;
                // A null theme is stored but leaves ThemeColor at its previous value.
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
            set
            {
                if (themeColor == value)
                    return;

                themeColor = value;
                NotifyOfPropertyChange(() => ThemeColor);
            }
        }

        public SIPExtension SelectedSIPExtension
        {
            get { return selectedSIPExtension; }
            set
            {
                if (selectedSIPExtension == value)
                    return;

                selectedSIPExtension = value;
                NotifyOfPropertyChange(() => SelectedSIPExtension);
            }
        }

        public SIPExtensionListViewModel ListViewModel
        {
            get { return listViewModel; }
            set
            {
                if (listViewModel == value)
                    return;

                // Unlike the other setters, this one raises no change notification, so a bound
                // view does not see later assignments.
                listViewModel = value;
            }
        }

        public int GridColumnOneWidth
        {
            get => gridColumnOneWidth;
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
            get => showButtons;
            set
            {
                if (value == showButtons)
                    return;

                showButtons = value;
                NotifyOfPropertyChange(() => ShowButtons);
            }
        }

        public void Ok()
        {
            // When validation fails, the dialog stays open and the now visible messages show what
            // to correct.
            if (ValidateProperties())
            {
                response = new DialogResults.DialogResult<SIPExtension>(DialogResult.OK, SelectedSIPExtension);
                // TryClose(true) sets a true dialog result, which ends the modal ShowDialog call
                // in Show.
                TryClose(true);
            }
        }

        public void Cancel()
        {
            // Cancel is recorded even when the data is unvalidated; the caller tells the outcomes
            // apart by the OK or Cancel code.
            response = new DialogResults.DialogResult<SIPExtension>(DialogResult.Cancel, SelectedSIPExtension);
            TryClose(null);
        }

        /// <summary>
        /// Clears the field directly, bypassing the setter, so no change notification is raised. It
        /// leaves response unchanged, so Show returns the result set during this showing, or null.
        /// </summary>
        public void DisposeView()
        {
            selectedSIPExtension = null;
            TryClose(null);
        }

        public void TranslateNow()
        {
            // Does nothing until a TranslateView has been assigned.
            if (TranslateView == null)
                return;

            TranslateView.TranslateNow();
        }

        public List<KeyValuePair<int?, string>> Employees
        {
            get => employees;
            set
            {
                // Equality for the list properties is by reference. Changing the existing list in
                // place and assigning it again raises no notification.
                if (employees == value)
                    return;

                employees = value;
                NotifyOfPropertyChange(() => Employees);
            }
        }

        public List<KeyValuePair<int?, string>> Mobiles
        {
            get => mobiles;
            set
            {
                if (mobiles == value)
                    return;

                mobiles = value;
                NotifyOfPropertyChange(() => Mobiles);
            }
        }

        public List<KeyValuePair<int?, string>> SIPExtensionStates
        {
            get => sipExtensionStates;
            set
            {
                if (sipExtensionStates == value)
                    return;

                sipExtensionStates = value;
                NotifyOfPropertyChange(() => SIPExtensionStates);
            }
        }

        public List<Company> Companies
        {
            get => companies;
            set
            {
                if (companies == value)
                    return;

                companies = value;
                NotifyOfPropertyChange(() => Companies);
            }
        }

        public List<KeyValuePair<string, string>> PhoneTypes
        {
            get => phoneTypes;
            set
            {
                if (phoneTypes == value)
                    return;

                phoneTypes = value;
                NotifyOfPropertyChange(() => PhoneTypes);
            }
        }

        private bool natMessageVisible;
        public bool NatMessageVisible
        {
            get { return natMessageVisible; }
            set
            {
                if (natMessageVisible == value)
                    return;

                natMessageVisible = value;
                NotifyOfPropertyChange(() => NatMessageVisible);
            }
        }

        private bool emailMessageVisible;
        public bool EmailMessageVisible
        {
            get { return emailMessageVisible; }
            set
            {
                if (emailMessageVisible == value)
                    return;

                emailMessageVisible = value;
                NotifyOfPropertyChange(() => EmailMessageVisible);
            }
        }

        private bool stateMessageVisible;
        public bool StateMessageVisible
        {
            get { return stateMessageVisible; }
            set
            {
                if (stateMessageVisible == value)
                    return;

                stateMessageVisible = value;
                NotifyOfPropertyChange(() => StateMessageVisible);
            }
        }
        private bool ValidateProperties()
        {
            // All three rules are checked without stopping at the first failure, so every failing
            // message shows at once. The flags are cleared first, so a message from an earlier
            // attempt disappears once its field is fixed. SelectedSIPExtension must not be null
            // here.
            bool proceed = true;
            NatMessageVisible = false;
            EmailMessageVisible = false;
            StateMessageVisible = false;

            // At least one of Night and Trunk must be true; the check fails only when both are
            // false.
            if (SelectedSIPExtension.Night == false && SelectedSIPExtension.Trunk == false)
            {
                NatMessageVisible = true;
                proceed = false;
            }

            if (!string.IsNullOrEmpty(SelectedSIPExtension.EmailAddress)
                && !Regex.IsMatch(SelectedSIPExtension.EmailAddress, @"^([\w\.\-]+)@([\w\-]+)((\.(\w)+)+)$"))
            {
                EmailMessageVisible = true;
                proceed = false;
            }
            // A state must be chosen; a null StateId fails.
            if (!SelectedSIPExtension.StateId.HasValue)
            {              
                StateMessageVisible = true;
                proceed = false;
            }

            return proceed;
        }

        public SimpleDelegateCommand CancelCommand => cancelCommand;
        public SimpleDelegateCommand OkCommand => okCommand;

        public bool IsInvoiceDateReadOnly
        {
            get
            {
                // The field is read-only unless the token manager grants access to function 73. A
                // missing token manager counts as no access, so the field is then read-only.
                return !(tokenManager?.ValidateEmployeeAccessToFunction(73) ?? false);
            }
        }
       
        public DialogResults.DialogResult<SIPExtension> Show(SIPExtension value, List<KeyValuePair<int?, string>> sipExtensionStates, List<Company> companies, List<KeyValuePair<int?, string>> employees, List<KeyValuePair<int?, string>> mobiles, List<KeyValuePair<string,string>> phoneTypes, Theme telerikTheme, string title)
        {
            // Assigns the field directly, so no change notification is raised; the view reads the
            // value when ShowDialog creates the window below.
            selectedSIPExtension = value;
            // Shows the buttons and widens the first column from the default 130 to 186 for this
            // showing.
            ShowButtons = true;
            GridColumnOneWidth = 186;
            SIPExtensionStates = sipExtensionStates;
            Companies = companies;
            Employees = employees;
            Mobiles = mobiles;
            PhoneTypes = phoneTypes;
            // The TelerikTheme setter derives ThemeColor from a non-null theme, but the next line
            // sets it back to the color for an empty name, so that color is the one in effect.
            TelerikTheme = telerikTheme;
            ThemeColor = WpfHelperMethods.GetLabelColor("");

            // Caliburn's window manager copies each member of this settings object onto the
            // created window by name, so every key must match a Window property.
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            // Width may range from 300 to 600 and height is capped at 750, while NoResize stops
            // the user from resizing the window.
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MaxHeight = 750;

            // The messages are translated again on each showing and start hidden; only
            // ValidateProperties makes them visible.
            NatMessage = Translation.GetTranslation("Nat *must* be enabled on SIP phones");
            NatMessageVisible = false;

            EmailMessage = Translation.GetTranslation("Invalid email address");
            EmailMessageVisible = false;

            StateMessage = Translation.GetTranslation("!Cannot be null or empty");
            StateMessageVisible = false;

            // The commands are rebuilt on each showing, before ShowDialog, because CancelCommand
            // and OkCommand raise no change notification and bindings must find them when the view
            // attaches. Escape runs Cancel, and Ctrl+S runs Ok, which still validates first.
            cancelCommand = new SimpleDelegateCommand(x => Cancel())
            {
                GestureKey = Key.Escape
            };
            okCommand = new SimpleDelegateCommand(x => Ok())
            {
                GestureKey = Key.S,
                GestureModifier = ModifierKeys.Control
            };

            // Clears any result from an earlier showing, so closing the window by its frame,
            // without Ok or Cancel, returns null.
            response = null;

            // Blocks until the dialog closes; response then holds whatever Ok or Cancel stored, or
            // null.
            windowManager.ShowDialog(this, null, settings);
            return response;
        }
    }
}
