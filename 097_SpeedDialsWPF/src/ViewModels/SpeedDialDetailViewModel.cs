/*
 * Edits a single speed dial, either as a modal dialog or as an embedded view. Show loads the
 * entry, its phone books and the theme into bindable properties, builds the window settings and
 * the OK and Cancel commands, and then blocks in the window manager's ShowDialog. Ok and Cancel
 * record the outcome in response before closing. Show returns that outcome after the window
 * closes. Each property setter returns early on an unchanged value, so bindings are notified only
 * on real changes.
 */
using Caliburn.Micro;
using System.Collections.Generic;
using System.Dynamic;
using WPFDialogs.DialogResults;
using WpfControls.Commands;
using SpeedDialsWPF.Presentations;

namespace SpeedDialsWPF.ViewModels
{
    public class SpeedDialDetailViewModel : Screen
    {

        private readonly IWindowManager windowManager;
        /// <summary>
        /// Set only by Ok and Cancel. If the window closes any other way, Show returns whatever
        /// this held before, which is null on the first call.
        /// </summary>
        private WPFDialogs.DialogResults.DialogResult<SpeedDial> response;
        private bool showBusyIndicator;
        private SpeedDial selectedConfigValue;
        private List<SpeedDialPhoneBook> phoneBooks;

        private SpeedDialListViewModel listViewModel;

        // Check for theme and color change
        private Telerik.Windows.Controls.Theme telerikTheme = null;
        private string themeColor = WpfControls.WpfHelperMethods.GetLabelColor("");

        private SimpleDelegateCommand cancelCommand;
        private SimpleDelegateCommand okCommand;

        /// <summary>
        /// These defaults give the layout without buttons and with a 130-wide first column. Show
        /// switches them to true and 186 for the dialog layout.
        /// </summary>
        private bool showButtons = false;
        private int gridColumnOneWidth = 130;

        public SpeedDialDetailViewModel(IWindowManager windowManager)
        {
            this.windowManager = windowManager;
        }

        public WpfControls.Layout.ITranslateView TranslateView { get; set; }

        /// <summary>
        /// ShowBusyIndicator
        /// </summary>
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

        /// <summary>
        /// TelerikTheme
        /// </summary>
        public virtual Telerik.Windows.Controls.Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                // When the theme changes to a non-null value, the label colour is derived from the
                // theme's string name. Assigning null clears the theme but keeps the previous
                // colour.
                if (telerikTheme == value)
                    return;

                telerikTheme = value;
                if (value != null)
                {
                    ThemeColor = WpfControls.WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }

                NotifyOfPropertyChange(() => TelerikTheme);

            }
        }

        /// <summary>
        /// SelectedConfigValue
        /// </summary>
        public SpeedDial SelectedConfigValue
        {
            get { return selectedConfigValue; }
            set
            {
                if (selectedConfigValue == value)
                    return;

                selectedConfigValue = value;
                NotifyOfPropertyChange(() => SelectedConfigValue);
            }
        }

        /// <summary>
        /// PhoneBooks
        /// </summary>
        public List<SpeedDialPhoneBook> PhoneBooks
        {
            get { return phoneBooks; }
            set
            {
                if (phoneBooks == value)
                    return;

                phoneBooks = value;
                NotifyOfPropertyChange(() => PhoneBooks);
            }
        }

        /// <summary>
        /// Gets and sets ThemeColor
        /// </summary>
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
        /// Unlike the other properties, this setter raises no change notification, so a binding
        /// will not see later assignments.
        /// </summary>
        public SpeedDialListViewModel ListViewModel
        {
            get { return listViewModel; }
            set
            {
                if (listViewModel == value)
                    return;

                listViewModel = value;
            }
        }

        /// <summary>
        /// ShowButtons
        /// </summary>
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
        /// GridColumnOneWidth
        /// </summary>
        public int GridColumnOneWidth
        {
            get { return gridColumnOneWidth; }
            set
            {
                if (value == gridColumnOneWidth)
                    return;
                gridColumnOneWidth = value;
                NotifyOfPropertyChange(() => GridColumnOneWidth);
            }
        }

        /// <summary>
        /// This is null until Show runs. It raises no notification, so Show must create the command
        /// before the view is shown and binds to it.
        /// </summary>
        public SimpleDelegateCommand CancelCommand
        {
            get { return cancelCommand; }
        }

        public SimpleDelegateCommand OkCommand
        {
            get { return okCommand; }
        }

        public void Ok()
        {
            // The current entry travels back with the OK result. TryClose(true) gives the modal
            // ShowDialog call a true dialog result.
            response = new WPFDialogs.DialogResults.DialogResult<SpeedDial>(System.Windows.Forms.DialogResult.OK, SelectedConfigValue);
            this.TryClose(true);
        }

        public void Cancel()
        {
            // Cancel still carries the possibly edited entry, so a caller must check the result
            // code before using it.
            response = new WPFDialogs.DialogResults.DialogResult<SpeedDial>(System.Windows.Forms.DialogResult.Cancel, SelectedConfigValue);
            this.TryClose();
        }

        /// <summary>
        /// This closes without setting response and clears the selected entry first.
        /// </summary>
        public void DisposeView()
        {
            SelectedConfigValue = null;
            this.TryClose();
        }

        public void TranslateNow()
        {
            // TranslateView is set by the view when its DataContext changes. Calling this before
            // that happens throws a NullReferenceException.
            TranslateView.TranslateNow();
        }

        /// <summary>
        /// Shows screen. 
        /// </summary>
        /// <param name="value"></param>
        /// <param name="phoneBooks"></param>
        /// <param name="title"></param>
        /// <param name="theme"></param>
        /// <returns></returns>
        public DialogResult<SpeedDial> Show(SpeedDial value, List<SpeedDialPhoneBook> phoneBooks, string title, Telerik.Windows.Controls.Theme theme)
        {
            SelectedConfigValue = value;
            PhoneBooks = phoneBooks;
            ShowButtons = true;
            GridColumnOneWidth = 186;
            TelerikTheme = theme;
            // This runs after TelerikTheme is set, so the colour ends up as the one for an empty
            // theme name, whatever theme was passed in.
            ThemeColor = WpfControls.WpfHelperMethods.GetLabelColor("");

            dynamic settings = new ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 300;

            cancelCommand = new SimpleDelegateCommand((x) => Cancel());
            okCommand = new SimpleDelegateCommand((x) => Ok());

            // This blocks until the window closes, so response has already been set by Ok or
            // Cancel, if either ran, by the time the next line returns it.
            windowManager.ShowDialog(this, null, settings);

            return response;
        }
    }
}
