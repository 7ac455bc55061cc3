/*
 * Backs a modal dialog that displays one customer subscription and reports whether the user
 * confirmed or cancelled it. Show loads the subscription and layout values into bindable
 * properties, builds the window settings and keyboard commands, then blocks in the window manager
 * until the dialog closes. Ok and Cancel, invoked from buttons or their key gestures, record a
 * DialogResult carrying the current subscription before closing, and Show returns that record.
 * Property setters raise change notifications only when the value actually changes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using GarbeVia.Presentations;
using Caliburn.Micro;
using WPFDialogs.DialogResults;
using WpfControls;
using WpfControls.Commands;
using WpfControls.Layout;
using System.Windows.Input;
using Telerik.Windows.Controls;
using DialogResult = System.Windows.Forms.DialogResult;

namespace GarbeVia.ViewModels.Dialogs
{
    public class CustomerSubscriptionDetailViewModel : Screen
    {
        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;
        private DialogResult<CustomerSubscription> response;
        private bool showBusyIndicator;
        private Telerik.Windows.Controls.Theme telerikTheme = null;
        private string themeColor = WpfHelperMethods.GetLabelColor("");
        public CustomerSubscriptionDetailViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            eventHandler = eventAggregator;
            // The instance registers itself with the event aggregator on construction, so it can
            // receive published events as soon as it exists.
            eventHandler.Subscribe(this);            
            this.windowManager = windowManager;
        }
        public ITranslateView TranslateView { get; set; }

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

        public virtual Telerik.Windows.Controls.Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                // Setting null keeps the previous ThemeColor, because the color is only recomputed
                // from a non-null theme.
                if (telerikTheme == value) return;
                telerikTheme = value;
                if (value != null)
                {
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }

                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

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

        private CustomerSubscription selectedCustomerSubscription;
        public CustomerSubscription SelectedCustomerSubscription
        {
            get => selectedCustomerSubscription;
            set
            {
                if (selectedCustomerSubscription == value) return;
                selectedCustomerSubscription = value;
                NotifyOfPropertyChange(() => SelectedCustomerSubscription);
            }
        }

        private CustomerSubscriptionListViewModel listViewModel;

        public CustomerSubscriptionListViewModel ListViewModel
        {
            get => listViewModel;
            set
            {
                // Unlike the other setters, this raises no change notification, so bindings to
                // ListViewModel are not refreshed when it changes.
                if (listViewModel == value) return;
                listViewModel = value;
            }
        }
        /// <summary>
        /// Starts at 130; Show widens it to 186 before opening the dialog.
        /// </summary>
        private int gridColumnOneWidth = 130;
        public int GridColumnOneWidth
        {
            get => gridColumnOneWidth;
            set
            {
                if (value == gridColumnOneWidth) return;
                gridColumnOneWidth = value;
                NotifyOfPropertyChange(() => GridColumnOneWidth);
            }
        }
        private bool showButtons = false;
        public bool ShowButtons
        {
            get => showButtons;
            set
            {
                if (value == showButtons) return;
                showButtons = value;
                NotifyOfPropertyChange(() => ShowButtons);
            }
        }
        /// <summary>
        /// TryClose(true) also gives the window a true dialog result, while Cancel closes without
        /// one.
        /// </summary>
        public void Ok()
        {
            response = new DialogResult<CustomerSubscription>(DialogResult.OK, SelectedCustomerSubscription);
            TryClose(true);
        }
        public void Cancel()
        {
            // The subscription is still passed back on cancel, so callers must check the result
            // code rather than the value.
            response = new DialogResult<CustomerSubscription>(DialogResult.Cancel, SelectedCustomerSubscription);
            TryClose();
        }
        public void DisposeView()
        {
            // Clears the backing field directly, so no change notification fires and any stored
            // response is left as it was.
            selectedCustomerSubscription = null;
            TryClose();
        }

        public void TranslateNow()
        {
            // Does nothing when no TranslateView has been assigned.
            TranslateView?.TranslateNow();
        }
        private SimpleDelegateCommand cancelCommand;
        public SimpleDelegateCommand CancelCommand => cancelCommand;
        private SimpleDelegateCommand okCommand;
        public SimpleDelegateCommand OkCommand => okCommand;
        /// <summary>
        /// Must be called before the commands are used, because CancelCommand and OkCommand stay
        /// null until it creates them here.
        /// </summary>
        public DialogResult<CustomerSubscription> Show(CustomerSubscription value, Telerik.Windows.Controls.Theme telerikTheme, string title)
        {
            SelectedCustomerSubscription = value;
            ShowButtons = true;
            GridColumnOneWidth = 186;
            TelerikTheme = telerikTheme;
            // Runs after the TelerikTheme assignment, so the color set by that setter is replaced
            // by this one.
            ThemeColor = WpfHelperMethods.GetLabelColor("");
            // The window manager copies these settings onto the dialog window's properties by
            // name, limiting its width to 300–600 and its height to 750.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MaxHeight = 750;
            // Escape triggers Cancel and Ctrl+S triggers Ok; new commands are created on each call
            // to Show.
            cancelCommand = new SimpleDelegateCommand(x => Cancel());
            cancelCommand.GestureKey = Key.Escape;
            okCommand = new SimpleDelegateCommand(x => Ok());
            okCommand.GestureKey = Key.S;
            okCommand.GestureModifier = ModifierKeys.Control;
            // Resetting here keeps a result from an earlier Show call from being returned if this
            // dialog closes some other way.
            response = null;
            // Blocks until the window closes, so response is read only after Ok, Cancel or another
            // close path has run.
            windowManager.ShowDialog(this, null, settings);
            // Stays null if the window closes without Ok or Cancel running, for example from the
            // title-bar close button.
            return response;
        }
    }
}
