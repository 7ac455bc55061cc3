/*
 * Runs a modal dialog that shows one phone connector record and reports whether the user confirmed
 * it. A caller passes the record, a Telerik theme and a title to Show. Show sets the layout flags,
 * builds the window settings and the OK and Cancel commands, and then waits in the window
 * manager's ShowDialog. Ok and Cancel each store a result that pairs the button outcome with the
 * current record before closing the screen. Show returns that stored result once the dialog ends.
 */
using System;
using System.Dynamic;
using WPFDialogs.DialogResults;
using DialogResult = System.Windows.Forms.DialogResult;
using Caliburn.Micro;
using WpfControls.Commands;
using WpfControls.Layout;
using WpfControls.Model;
using System.Windows;
using Telerik.Windows.Controls;
using System.Windows.Input;
using System.Windows.Forms;
using Screen = Caliburn.Micro.Screen;
using WpfControls;

namespace VelroRa.ViewModels.Dialogs
{
    public class PhoneConnectorDetailViewModel : Screen
    {
        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;
        /// <summary>
        /// Cleared before each dialog opens, assigned only by Ok or Cancel, and read by Show after
        /// ShowDialog returns.
        /// </summary>
        private DialogResult<Presentations.PhoneConnector> response;
        private bool showBusyIndicator;
        private Presentations.PhoneConnector selectedPhoneConnector;
        private PhoneConnectorListViewModel listViewModel;
        private SimpleDelegateCommand cancelCommand;
        private SimpleDelegateCommand okCommand;
        private Theme telerikTheme = null;
        private string themeColor = WpfHelperMethods.GetLabelColor("");
        /// <summary>
        /// Starting width of the first grid column; Show widens it to 186 for dialog use.
        /// </summary>
        private int gridColumnOneWidth = 130;
        private bool showButtons = false;
        private bool canSelectUser = true;

        public PhoneConnectorDetailViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            this.eventHandler = eventAggregator;
            eventHandler.Subscribe(this);
            this.windowManager = windowManager;
        }

        public ITranslateView TranslateView { get; set; }

        public bool ShowBusyIndicator {
            get {
                return showBusyIndicator;
            }

            set {
                if (showBusyIndicator == value)
                    return;

                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }

        public virtual Theme TelerikTheme
        {
            get { return telerikTheme;  }
            set
            {
                // Setting the same theme again skips recomputing the color and raising the
                // notification.
                if (telerikTheme == value)
                    return;
                telerikTheme = value;
                // A null theme leaves ThemeColor at its previous value.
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

        public Presentations.PhoneConnector SelectedPhoneConnector {
            get {
                return selectedPhoneConnector;
            }

            set {
                if (selectedPhoneConnector == value) { return; }

                selectedPhoneConnector = value;
                NotifyOfPropertyChange(() => SelectedPhoneConnector);
            }
        }

        /// <summary>
        /// Unlike the other properties, this setter raises no change notification, so views bound
        /// to it do not refresh when it changes.
        /// </summary>
        public PhoneConnectorListViewModel ListViewModel {
            get { return listViewModel; }
            set {
                if (listViewModel == value) { return; }

                listViewModel = value;
            }
        }

        public int GridColumnOneWidth {
            get { return gridColumnOneWidth; }
            set {
                if (value == gridColumnOneWidth) { return; }

                gridColumnOneWidth = value;
                NotifyOfPropertyChange(() => GridColumnOneWidth);
            }
        }

        public bool ShowButtons
        {
            get { return showButtons; }
            set
            {
                if (value == showButtons) { return; }

                showButtons = value;
                NotifyOfPropertyChange(() => ShowButtons);
            }
        }

        /// <summary>
        /// True when the user may pick a person.
        /// </summary>
        public bool CanSelectUser
        {
            get { return canSelectUser; }
            set
            {
                if (value == canSelectUser) { return; }

                canSelectUser = value;
                NotifyOfPropertyChange(() => CanSelectUser);
            }
        }

        /// <summary>
        /// TryClose(true) hands a true dialog result to the window, while Cancel closes without
        /// one; both store the current record so the caller gets it either way.
        /// </summary>
        public void Ok() {
            response = new DialogResult<Presentations.PhoneConnector>(DialogResult.OK, SelectedPhoneConnector);
            TryClose(true);
        }

        public void Cancel() {
            response = new DialogResult<Presentations.PhoneConnector>(DialogResult.Cancel, SelectedPhoneConnector);
            TryClose();
        }

        /// <summary>
        /// Clears the record without notifying the view and without setting response, so Show
        /// returns null.
        /// </summary>
        public void DisposeView() {
            // Writing the field directly means no change notification reaches the view.
            selectedPhoneConnector = null;
            TryClose();
        }

        public void TranslateNow() {
            // With no translator assigned, the call does nothing.
            if (TranslateView == null)
                return;

            TranslateView.TranslateNow();
        }

        /// <summary>
        /// Null until Show has run, because Show creates both commands.
        /// </summary>
        public SimpleDelegateCommand CancelCommand {
            get {
                return cancelCommand;
            }
        }

        public SimpleDelegateCommand OkCommand {
            get {
                return okCommand;
            }
        }

        public DialogResult<Presentations.PhoneConnector> Show(Presentations.PhoneConnector value, Theme telerikTheme, string title) {
            // The field is assigned before the window opens, so no change notification is raised
            // for it.
            selectedPhoneConnector = value;
            ShowButtons = true;
            GridColumnOneWidth = 186;
            // Selection stays open only for records in the Added state and is locked for every
            // other state. A null value throws here.
            CanSelectUser = value.ObjectState == WpfControls.Layout.ObjectState.Added;
            TelerikTheme = telerikTheme;
            // Because this runs after the TelerikTheme assignment, it overwrites the theme-derived
            // color that the setter just computed.
            ThemeColor = WpfHelperMethods.GetLabelColor("");

            // Caliburn's window manager copies these dynamic members onto the matching properties
            // of the created window.
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MaxHeight = 750;

            // Both commands are rebuilt on every Show call. Escape is bound to Cancel and Ctrl+S
            // is bound to Ok.
            cancelCommand = new SimpleDelegateCommand((x) => Cancel());
            cancelCommand.GestureKey = Key.Escape;

            okCommand = new SimpleDelegateCommand((x) => Ok());
            okCommand.GestureKey = Key.S;
            okCommand.GestureModifier = ModifierKeys.Control;

            // Resetting here stops a result from an earlier Show from being returned after this
            // one.
            response = null;
            windowManager.ShowDialog(this, null, settings);

            // Only Ok and Cancel assign response, so closing the window any other way returns
            // null.
            return response;
        }
    }
}
