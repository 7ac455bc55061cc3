/*
 * Drives a modal detail dialog for one OfferType on Caliburn.Micro's Screen. A caller invokes
 * Show, which resets the previous answer, prepares the layout, theme and keyboard commands, and
 * opens the window through the window manager. Show blocks until the window closes. Ok and Cancel
 * each store a DialogResult wrapping SelectedOfferType before closing, and Show returns that
 * stored answer. The bindable properties raise change notifications so the view follows them.
 */
using Caliburn.Micro;
using OfferSystem.Presentations;
using Telerik.Windows.Controls;
using WpfControls;
using WpfControls.Commands;
using WpfControls.Layout;
using WPFDialogs.DialogResults;

namespace OfferSystem.ViewModels.Dialogs
{
    public class OfferTypeDetailViewModel : Screen
    {
        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;

        private DialogResult<OfferType> response;
        private bool showBusyIndicator;
        private Theme telerikTheme = null;
        private string themeColor = WpfHelperMethods.GetLabelColor("");
        private OfferType selectedOfferType;
        private OfferTypeListViewModel listViewModel;
        private SimpleDelegateCommand cancelCommand;
        private SimpleDelegateCommand okCommand;
        private int gridColumnOneWidth = 130;
        private bool showButtons = false;

        public OfferTypeDetailViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            this.eventHandler = eventAggregator;
            // Registers this instance with the event aggregator as soon as it is built.
            this.eventHandler.Subscribe(this);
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
                this.NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }

        public virtual Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                // Returns early when the theme is unchanged, so ThemeColor is recomputed only when
                // a different theme is assigned.
                if (telerikTheme == value) return;
                telerikTheme = value;
                // A null theme leaves ThemeColor at its previous value rather than resetting it.
                if (value != null)
                {
                    this.ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }
                this.NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public string ThemeColor
        {
            get => themeColor;
            set
            {
                if (themeColor == value) return;
                themeColor = value;
                this.NotifyOfPropertyChange(() => ThemeColor);
            }
        }

        public OfferType SelectedOfferType
        {
            get => selectedOfferType;
            set
            {
                if (selectedOfferType == value) return;
                selectedOfferType = value;
                this.NotifyOfPropertyChange(() => SelectedOfferType);
            }
        }

        public OfferTypeListViewModel ListViewModel
        {
            get => listViewModel;
            // Unlike the other setters, this one raises no property change notification.
            set
            {
                if (listViewModel == value) return;
                listViewModel = value;
            }
        }

        public int GridColumnOneWidth
        {
            get => gridColumnOneWidth;
            set
            {
                if (value == gridColumnOneWidth) return;
                gridColumnOneWidth = value;
                this.NotifyOfPropertyChange(() => GridColumnOneWidth);
            }
        }

        public bool ShowButtons
        {
            get => showButtons;
            set
            {
                if (value == showButtons) return;
                showButtons = value;
                this.NotifyOfPropertyChange(() => ShowButtons);
            }
        }
        public void Ok()
        {
            // TryClose(true) closes the window with a true dialog result; the returned
            // DialogResult still carries the current SelectedOfferType.
            this.response = new DialogResult<OfferType>(System.Windows.Forms.DialogResult.OK, this.SelectedOfferType);
            this.TryClose(true);
        }

        public void Cancel()
        {
            // Cancel still passes the current SelectedOfferType, so callers must check the status
            // rather than test the value for null.
            this.response = new DialogResult<OfferType>(System.Windows.Forms.DialogResult.Cancel, this.SelectedOfferType);
            this.TryClose();
        }

        public void DisposeView()
        {
            // Writes the field directly, so no change notification is raised, and response is left
            // untouched before closing.
            this.selectedOfferType = null;
            this.TryClose();
        }

        /// <summary>
        /// Does nothing when no TranslateView has been assigned.
        /// </summary>
        public void TranslateNow() => TranslateView?.TranslateNow();

        public SimpleDelegateCommand CancelCommand => cancelCommand;
        public SimpleDelegateCommand OkCommand => okCommand;

        /// <summary>
        /// Each call reuses this instance, so the response and commands from any earlier call are
        /// replaced here.
        /// </summary>
        public DialogResult<OfferType> Show(OfferType value,
                                              Theme telerikTheme,
                                              string title)
        {
            this.response = null;
            // Assigns the field directly, so bindings are not notified of the new value.
            this.selectedOfferType = value;
            this.ShowButtons = true;
            // Widens the first column from its default of 130 to 186 for the dialog layout.
            this.GridColumnOneWidth = 186;
            this.TelerikTheme = telerikTheme;
            // Runs after the TelerikTheme assignment, so the final ThemeColor is the value for an
            // empty name, whatever the theme setter computed.
            this.ThemeColor = WpfHelperMethods.GetLabelColor("");
            // The window manager reads this expando as a set of window property values: a
            // fixed-size window between 300 and 600 wide, at most 750 high.
            dynamic settings = new System.Dynamic.ExpandoObject();

            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MaxHeight = 750;

            // The commands are created afresh on every Show: Escape is bound to Cancel, and Ctrl+S
            // is bound to Ok.
            this.cancelCommand = new SimpleDelegateCommand(x => this.Cancel());
            this.cancelCommand.GestureKey = System.Windows.Input.Key.Escape;
            this.okCommand = new SimpleDelegateCommand(x => this.Ok());
            this.okCommand.GestureKey = System.Windows.Input.Key.S;
            this.okCommand.GestureModifier = System.Windows.Input.ModifierKeys.Control;
            // Blocks until the window closes; Ok or Cancel sets response first. If the window is
            // closed another way, response stays null.
            windowManager.ShowDialog(this, null, settings);
            return response;
        }
    }
}
