/*
 * Shows one OfferStatus in a modal window and reports whether the user confirmed it. Show stores
 * the status, sets the layout and theme values, builds the window settings and keyboard commands,
 * then blocks in the window manager until the window closes. Ok and Cancel each store a
 * DialogResult before closing the screen, and Show returns that result. CancelCommand and
 * OkCommand stay null until Show first runs, because the commands are created there.
 */
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using Caliburn.Micro;
using OfferSystem.Presentations;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using DialogResult = System.Windows.Forms.DialogResult;
using WpfControls;
using WpfControls.Commands;
using WpfControls.Layout;


namespace OfferSystem.ViewModels.Dialogs
{
    public class OfferStatusDetailViewModel : Caliburn.Micro.Screen
    {
        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;

        public OfferStatusDetailViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            eventHandler = eventAggregator;
            // Registers this screen with the aggregator passed in, so it can receive published
            // events.
            eventHandler.Subscribe(this);
            this.windowManager = windowManager;
        }

        private DialogResult<OfferStatus> response;
        private bool showBusyIndicator;
        private OfferStatus selectedOfferStatus;
        private OfferStatusListViewModel listViewModel;
        private SimpleDelegateCommand cancelCommand;
        private SimpleDelegateCommand okCommand;

        public ITranslateView TranslateView { get; set; }

        public bool ShowBusyIndicator
        {
            get => showBusyIndicator;
            set
            {
                // Setters in this class return early on an equal value, so no change notification
                // is raised when nothing changed.
                if (showBusyIndicator == value) return;
                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }

        private Theme telerikTheme = null;

        public virtual Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;
                // A null theme leaves ThemeColor as it was. Otherwise the colour is looked up from
                // the theme's name.
                if (value != null)
                {
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        /// <summary>
        /// Starts from the label colour for an empty name. Show resets ThemeColor to this same
        /// value.
        /// </summary>
        private string themeColor = WpfHelperMethods.GetLabelColor("");

        public string ThemeColor
        {
            get { return themeColor; }
            set
            {
                if (themeColor == value) return;
                themeColor = value;
                NotifyOfPropertyChange(() => ThemeColor);
            }
        }

        public OfferStatus SelectedOfferStatus
        {
            get { return selectedOfferStatus; }
            set
            {
                if (selectedOfferStatus == value) return;
                selectedOfferStatus = value;
                NotifyOfPropertyChange(() => SelectedOfferStatus);
            }
        }
        public OfferStatusListViewModel ListViewModel
        {
            get { return listViewModel; }
            // Unlike the other setters, this one raises no change notification, so bound views are
            // not told of a new list.
            set
            {
                if (listViewModel == value) return;
                listViewModel = value;
            }
        }

        private int gridColumnOneWidth = 130;

        public int GridColumnOneWidth
        {
            get { return gridColumnOneWidth; }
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
            get { return showButtons; }
            set
            {
                if (value == showButtons) return;
                showButtons = value;
                NotifyOfPropertyChange(() => ShowButtons);

            }
        }

        public void Ok()
        {
            response = new DialogResult<OfferStatus>(DialogResult.OK, this.SelectedOfferStatus);
            // Passing true closes the window with a positive dialog result. Cancel passes nothing.
            TryClose(true);

        }

        public void Cancel()
        {
            response = new DialogResult<OfferStatus>(DialogResult.Cancel, this.SelectedOfferStatus);
            TryClose();
        }

        public void DisposeView()
        {
            // Clears the backing field directly, so no notification is raised. Response is left
            // unset, so Show returns a Cancel result with a null status.
            selectedOfferStatus = null;
            TryClose();
        }

        public void TranslateNow()
        {
            TranslateView?.TranslateNow();
        }

        public SimpleDelegateCommand CancelCommand => cancelCommand;

        public SimpleDelegateCommand OkCommand => okCommand;


        public DialogResult<OfferStatus> Show(OfferStatus value, Theme telerikTheme, string title)
        {
            // Writes the field rather than the property, so no change notification fires for the
            // initial status.
            this.selectedOfferStatus = value;
            this.ShowButtons = true;
            // Widens the first column from its default of 130 to 186.
            this.GridColumnOneWidth = 186;
            this.TelerikTheme = telerikTheme;
            // Replaces the colour that the TelerikTheme setter derived on the line above with the
            // label colour for an empty name.
            this.ThemeColor = WpfHelperMethods.GetLabelColor("");

            // Caliburn's window manager copies each property of this object onto the window by
            // name, so each key must match a Window property.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;

            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MaxHeight = 750;

            // Escape runs Cancel and Ctrl+S runs Ok. Both commands are rebuilt on every call to
            // Show.
            cancelCommand = new SimpleDelegateCommand(x => Cancel()) { GestureKey = Key.Escape };
            okCommand = new SimpleDelegateCommand(x => Ok()) { GestureKey = Key.S, GestureModifier = ModifierKeys.Control };

            // This call blocks until the window closes, and the return value is whatever Ok or
            // Cancel stored during this call. If the window closes another way, such as the title
            // bar or DisposeView, a Cancel result is returned.
            response = null;
            windowManager.ShowDialog(this, null, settings);
            return response ?? new DialogResult<OfferStatus>(DialogResult.Cancel, this.SelectedOfferStatus);

        }

    }

}
