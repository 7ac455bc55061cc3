/*
 * Runs a modal dialog that shows one custom placeholder and hands it back wrapped with an OK or
 * Cancel outcome. Show resets state, applies the theme and layout values, builds the Escape and
 * Ctrl+S commands, then waits in the window manager's ShowDialog until the window closes. Ok and
 * Cancel write the outcome into the shared response field, which Show returns once the window
 * closes; DisposeView closes without setting it. Translation requests go to an optional view.
 */
using Caliburn.Micro;
using OfferSystem.Presentations;
using System;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;
using WpfControls.Commands;
using WpfControls.Layout;
using WpfControls;
using WPFDialogs.DialogResults;
using DialogResult = System.Windows.Forms.DialogResult;

namespace OfferSystem.ViewModels.Dialogs
{
    public class CustomPlaceholderDetailViewModel : Caliburn.Micro.Screen
    {
        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;
        /// <summary>
        /// Holds the outcome for the current Show call; Show clears it first, so a window closed by
        /// any path other than Ok or Cancel yields null.
        /// </summary>
        private DialogResult<OfferSystem.Presentations.CustomPlaceholder> response;

        bool showBusyIndicator;

        OfferSystem.Presentations.CustomPlaceholder selectedPlaceholder;
        public ITranslateView TranslateView { get; set; }
        /// <summary>
        /// Registers this instance with the aggregator once, at construction, not on every Show.
        /// </summary>
        public CustomPlaceholderDetailViewModel(IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            eventHandler = eventAggregator;
            eventHandler.Subscribe(this);
            this.windowManager = windowManager;
        }

        public bool ShowBusyIndicator
        {
            get { return showBusyIndicator; }
            set
            {
                if (showBusyIndicator == value)
                    return;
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
                if (telerikTheme == value)
                    return;
                telerikTheme = value;
                // A null theme keeps the previous ThemeColor; only a non-null theme derives a new
                // label color from its name.
                if (value != null)
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        /// <summary>
        /// Starts as the helper's color for an empty theme name, the same value Show reapplies.
        /// </summary>
        private string themeColor = WpfHelperMethods.GetLabelColor("");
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

        /// <summary>
        ///  the selected Placeholder
        /// </summary>
        public OfferSystem.Presentations.CustomPlaceholder SelectedPlaceholder
        {
            get { return selectedPlaceholder; }
            set
            {
                if (selectedPlaceholder == value) return;
                selectedPlaceholder = value;
                NotifyOfPropertyChange(() => SelectedPlaceholder);
            }
        }

        private CustomPlaceholderListViewModel listViewModel;
        public CustomPlaceholderListViewModel ListViewModel
        {
            get { return listViewModel; }
            set
            {
                if (listViewModel == value) return;
                listViewModel = value;
            }
        }
        /// <summary>
        /// 130 is the default width; Show widens it to 186 before opening the dialog.
        /// </summary>
        private int gridColumnOneWidth = 130;
        public int GridColumnOneWidth
        {
            get { return gridColumnOneWidth; }
            set { if (value == gridColumnOneWidth) return;
                gridColumnOneWidth = value;
                NotifyOfPropertyChange(() => GridColumnOneWidth);
            }
        }
        /// <summary>
        /// Off by default; Show sets it true before opening the dialog.
        /// </summary>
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
        /// <summary>
        /// Ok
        /// </summary>
        public void Ok()
        {
            // Captures SelectedPlaceholder as it is at click time, so edits made through the view
            // are returned; TryClose(true) also reports a true dialog result.
            response = new DialogResult<OfferSystem.Presentations.CustomPlaceholder>(DialogResult.OK, SelectedPlaceholder);
            this.TryClose(true);
        }

        public void Cancel()
        {
            // Cancel still passes the current placeholder, so callers must check the result code
            // before using the value.
            response = new DialogResult<OfferSystem.Presentations.CustomPlaceholder>(DialogResult.Cancel, SelectedPlaceholder);
            this.TryClose();
        }

        public void DisposeView()
        {
            // Clears the field without notification and leaves response unset, so Show then
            // returns null.
            selectedPlaceholder = null;
            this.TryClose();
        }
        public void TranslateNow()
        {
            // Without an attached translate view the request is ignored.
            if (TranslateView == null)
                return;

            TranslateView.TranslateNow();
        }

        /// <summary>
        /// Stays null until Show creates it, so anything bound before the first Show gets no
        /// command.
        /// </summary>
        SimpleDelegateCommand cancelCommand;
        public SimpleDelegateCommand CancelCommand
        {
            get
            {
                return cancelCommand;
            }
        }

        SimpleDelegateCommand okCommand;
        public SimpleDelegateCommand OkCommand
        {
            get
            {
                return okCommand;
            }
        }

        public DialogResult<OfferSystem.Presentations.CustomPlaceholder> Show(OfferSystem.Presentations.CustomPlaceholder value, Theme telerikTheme, string title)
        {
            // Reset first so a reused instance never returns the previous call's outcome.
            response = null;
            // Assigned to the field directly, bypassing the setter's equality check and change
            // notification.
            selectedPlaceholder = value;
            ShowButtons = true;
            GridColumnOneWidth = 186;
            TelerikTheme = telerikTheme;
            // Runs after TelerikTheme, so ThemeColor always ends as the empty-name color whatever
            // theme was passed.
            ThemeColor = WpfHelperMethods.GetLabelColor("");

            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MaxWidth = 600;
            settings.MaxHeight = 750;
            // Rebuilt on each Show; Escape routes to Cancel here, and Ctrl+S routes to Ok below.
            cancelCommand = new WpfControls.Commands.SimpleDelegateCommand(x => this.Cancel());
            cancelCommand.GestureKey = Key.Escape;

            okCommand = new WpfControls.Commands.SimpleDelegateCommand(x => this.Ok());
            okCommand.GestureKey = Key.S;
            okCommand.GestureModifier = ModifierKeys.Control;


            windowManager.ShowDialog(this, null, settings);

            // Reached only after the modal window closes: an OK or Cancel result, or null when
            // closed through DisposeView or any other path.
            return response;
        }
    }
}
