/*
 * A Caliburn.Micro screen that shows one SalePriceDataExchangeHistory record in a modal window and
 * reports how the user left it. Show stores the record, sets the layout and theme values, builds
 * the window settings and the keyboard commands, then blocks in the window manager until Ok,
 * Cancel or DisposeView closes the screen. Ok and Cancel fill the response field before closing,
 * and Show returns that field once the window is gone. Closing any other way returns whatever
 * response already held, which is null on first use.
 */
namespace SalePricesWPF.ViewModels.Dialogs
{
    #region Using Directives
    using System;
    using System.Windows.Input;
    using Caliburn.Micro;
    using CommonDTO;
    using Presentations;
    using Telerik.Windows.Controls;
    using WpfControls;
    using WpfControls.Commands;
    using WpfControls.Layout;
    using WPFDialogs.DialogResults;
    #endregion

    public class SalePriceDataExchangeHistoryDetailViewModel : Screen
    {
        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;

        /// <summary>
        /// Only Ok and Cancel set this, and Show reads it after the dialog ends; it is never
        /// cleared, so a second Show can return the previous answer.
        /// </summary>
        DialogResult<SalePriceDataExchangeHistory> response = null;
        private bool showBusyIndicator;
        private Theme telerikTheme;
        private SalePriceDataExchangeHistory selectedSalePriceDataExchangeHistory = null;
        /// <summary>
        /// Starts as the label color for an empty theme name; the TelerikTheme setter replaces it
        /// when a theme is given.
        /// </summary>
        private string themeColor = WpfHelperMethods.GetLabelColor(string.Empty);
        /// <summary>
        /// Starting width; Show widens it to 186.
        /// </summary>
        private int gridColumnOneWidth = 130;
        private SalePriceListViewModel listViewModel = null;
        private bool showButtons = false;
        private SimpleDelegateCommand cancelCommand;
        private SimpleDelegateCommand okCommand;

        public SalePriceDataExchangeHistoryDetailViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            eventHandler = eventAggregator;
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

        public virtual Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;
                // A null theme keeps the current ThemeColor; otherwise the theme's name selects
                // the label color.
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

        public SalePriceDataExchangeHistory SelectedSalePriceDataExchangeHistory
        {
            get => selectedSalePriceDataExchangeHistory;

            set
            {
                if (selectedSalePriceDataExchangeHistory == value) return;
                selectedSalePriceDataExchangeHistory = value;
                NotifyOfPropertyChange(() => SelectedSalePriceDataExchangeHistory);
            }
        }

        public SalePriceListViewModel ListViewModel
        {
            get => listViewModel;

            set
            {
                // This setter raises no change notification, so bound views are not told of a new
                // value.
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
                NotifyOfPropertyChange(() => GridColumnOneWidth);
            }
        }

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

        public void Ok()
        {
            // TryClose(true) lets the window manager end the dialog with a true result, and the
            // response carries OK together with the current record.
            response = new DialogResult<SalePriceDataExchangeHistory>(System.Windows.Forms.DialogResult.OK, SelectedSalePriceDataExchangeHistory);

            this.TryClose(true);
        }

        public void Cancel()
        {
            // The record is returned with Cancel as well, so callers must check the result code,
            // not just the value.
            response = new DialogResult<SalePriceDataExchangeHistory>(System.Windows.Forms.DialogResult.Cancel, SelectedSalePriceDataExchangeHistory);
            this.TryClose();
        }

        public void DisposeView()
        {
            // Clears the backing field without notification and leaves response untouched, so Show
            // returns the earlier response.
            selectedSalePriceDataExchangeHistory = null;
            this.TryClose();
        }

        public void TranslateNow()
        {
            // Without a translator attached this does nothing.
            if (TranslateView == null) return;
            TranslateView.TranslateNow();
        }

        #region Commands
        /// <summary>
        /// Both commands stay null until Show creates them.
        /// </summary>
        public SimpleDelegateCommand CancelCommand { get => cancelCommand; }

        public SimpleDelegateCommand OkCommand { get => okCommand; }
        #endregion

        #region Show

        public DialogResult<SalePriceDataExchangeHistory> Show(SalePriceDataExchangeHistory value, Theme telerikTheme, string title)
        {
            // Writing the field directly raises no change notification for the selected record.
            selectedSalePriceDataExchangeHistory = value;

            ShowButtons = true;
            GridColumnOneWidth = 186;
            TelerikTheme = telerikTheme;
            // Runs after the TelerikTheme setter, so the default label color overwrites any color
            // derived from the theme.
            ThemeColor = WpfHelperMethods.GetLabelColor(string.Empty);

            // Caliburn's window manager copies these named values onto the created Window,
            // limiting it to 300–600 wide and 550–750 high.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.CanResizeWithGrip;
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MinHeight = 550;
            settings.MaxHeight = 750;
            // New commands on every Show: Escape cancels, Ctrl+S confirms.
            this.cancelCommand = new SimpleDelegateCommand(x => Cancel()) { GestureKey = System.Windows.Input.Key.Escape };
            this.okCommand = new SimpleDelegateCommand(x => Ok()) { GestureKey = System.Windows.Input.Key.S, GestureModifier = System.Windows.Input.ModifierKeys.Control };

            // ShowDialog blocks until the window closes, which is why response can be read right
            // after it.
            windowManager.ShowDialog(this, null, settings);

            return response;
        }

        #endregion
    }
}
