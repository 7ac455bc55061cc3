/*
 * Edits one SpeedDialPhoneBook in a modal dialog built on a Caliburn.Micro screen. A caller
 * invokes Show with the value, a title and a theme. Show sets the display state, builds the window
 * settings and the two commands, then waits in windowManager.ShowDialog until the window closes.
 * Ok or Cancel, reached through those commands, stores a DialogResult in the response field before
 * closing, and Show returns that field. Most setters ignore unchanged values and raise change
 * notifications so the bound view refreshes.
 */
using Caliburn.Micro;
using WpfControls.Commands;
using SpeedDialsWPF.Presentations;
using System.Windows.Forms;
using DialogResult = System.Windows.Forms.DialogResult;
using WPFDialogs.DialogResults;
using WpfControls;
using WpfControls.Layout;

namespace SpeedDialsWPF.ViewModels
{
    public class SpeedDialPhoneBookDetailViewModel : Caliburn.Micro.Screen
    {
        private readonly IWindowManager windowManager;
        /// <summary>
        /// Written only by Ok and Cancel. If the window closes any other way, Show returns whatever
        /// this field last held, which is null before the first choice.
        /// </summary>
        private DialogResult<SpeedDialPhoneBook> response;
        private bool showBusyIndicator;
        private SpeedDialPhoneBook selectedConfigValue;
        private SpeedDialPhoneBooksViewModel listViewModel;

        private SimpleDelegateCommand cancelCommand;
        private SimpleDelegateCommand okCommand;
        private Telerik.Windows.Controls.Theme telerikTheme = null;
        private string themeColor = WpfHelperMethods.GetLabelColor("");
        private bool showButtons = false;
        /// <summary>
        /// Default width of the first grid column; Show raises it to 186 for the dialog layout.
        /// </summary>
        private int gridColumnOneWidth = 130;

        public SpeedDialPhoneBookDetailViewModel(IWindowManager windowManager)
        {
            this.windowManager = windowManager;
        }

        /// <summary>
        /// Used to translate. Becomes filled in the view file.
        /// </summary>
        public ITranslateView TranslateView { get; set; }

        public bool ShowBusyIndicator
        {
            get { return showBusyIndicator; }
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
                if (telerikTheme == value) return;
                telerikTheme = value;
                // A null theme leaves ThemeColor at its previous value rather than resetting it.
                if (value != null)
                {
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public SpeedDialPhoneBook SelectedConfigValue
        {
            get => selectedConfigValue;
            set
            {
                if (selectedConfigValue == value)
                    return;
                selectedConfigValue = value;
                NotifyOfPropertyChange(() => SelectedConfigValue);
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
        public SpeedDialPhoneBooksViewModel ListViewModel { get => listViewModel; set { if (listViewModel == value) return; listViewModel = value; } }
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
        public SimpleDelegateCommand CancelCommand => cancelCommand;

        public SimpleDelegateCommand OkCommand => okCommand;

        public void Ok()
        {
            response = new DialogResult<SpeedDialPhoneBook>(DialogResult.OK, SelectedConfigValue);
            // Passing true gives the dialog a positive result; Cancel below closes without passing
            // one.
            TryClose(true);
        }

        public void Cancel()
        {
            response = new DialogResult<SpeedDialPhoneBook>(DialogResult.Cancel, SelectedConfigValue);
            TryClose();
        }

        public void DisposeView()
        {
            // Clears the selection and closes without touching response.
            SelectedConfigValue = null;
            TryClose();
        }

        public void TranslateNow()
        {
            // TranslateView is assigned by the view, so calling this before the view exists throws
            // a NullReferenceException.
            this.TranslateView.TranslateNow();
        }

        public DialogResult<SpeedDialPhoneBook> Show(SpeedDialPhoneBook value, string title, Telerik.Windows.Controls.Theme theme)
        {
            SelectedConfigValue = value;

            ShowButtons = true;
            GridColumnOneWidth = 186;
            TelerikTheme = theme;
            // This runs after the TelerikTheme setter, so it replaces any theme-based color with
            // the one for an empty name, which is the color the dialog shows.
            ThemeColor = WpfHelperMethods.GetLabelColor("");
            // Caliburn's window manager copies each entry onto the same-named property of the
            // created window.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.MinHeight = 300;

            // The commands are created here, before ShowDialog builds and binds the view.
            // CancelCommand and OkCommand raise no change notification, so a view bound earlier
            // would not pick them up.
            cancelCommand = new SimpleDelegateCommand(x => this.Cancel());
            okCommand = new SimpleDelegateCommand(x => this.Ok());

            // Blocks until the window closes, so response already holds the Ok or Cancel outcome
            // when it is returned.
            windowManager.ShowDialog(this, null, settings);
            return response;
        }
    }
}
