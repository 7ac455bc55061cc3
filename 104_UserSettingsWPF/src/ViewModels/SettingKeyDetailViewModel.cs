/*
 * Shows a single SettingKey in a modal window so it can be edited. Show stores the key in
 * SelectedConfigValue, turns on the buttons and builds the window settings. It then blocks in
 * ShowDialog and returns the response field, which Ok or Cancel fill in before they close the
 * window. The window edits the same object the caller passed in. Cancel therefore does not undo
 * changes; the caller must restore the old values, as RowDoubleClick does with its clone.
 */
using System.Windows;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using UserSettings = UserSettingsWPF.Presentations;
using WPFDialogs.DialogResults;
using WpfControls;
using WpfControls.Layout;

namespace UserSettingsWPF.ViewModels
{
    /// <summary>
    /// This is the setting key detail view model.
    ///
    /// The Show() method is called to show the window as a dialog
    /// </summary>
    public class SettingKeyDetailViewModel : Screen
    {
        private readonly IWindowManager windowManager;

        public SettingKeyDetailViewModel(IWindowManager windowManager)
        {
            this.windowManager = windowManager;
        }

        private DialogResult<UserSettings.SettingKey> response;
        public ITranslateView TranslateView { get; set; }

        private bool showBusyIndicator;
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

        private Theme telerikTheme = null;

        public virtual Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;
                // ThemeColor is derived from the theme's string name. Setting a new theme
                // therefore also raises a change for ThemeColor, before the change for
                // TelerikTheme.
                ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        /// <summary>
        /// The setting key shown and edited in this window
        /// </summary>
        private UserSettings.SettingKey selectedConfigValue;
        public UserSettings.SettingKey SelectedConfigValue
        {
            get => selectedConfigValue;
            set
            {
                if (selectedConfigValue == value) return;
                selectedConfigValue = value;
                NotifyOfPropertyChange(() => SelectedConfigValue);
            }
        }

        /// <summary>
        /// Controls the background color of the label (xaml label definition)   
        /// </summary>
        private string themeColor;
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

        private SettingKeyListViewModel listViewModel;

        public SettingKeyListViewModel ListViewModel
        {
            get => listViewModel;
            set
            {
                if (listViewModel == value) return;
                listViewModel = value;
            }
        }

        /// <summary>
        /// Sets the dialog result to OK with the selected setting key and closes the window.
        /// </summary>
        public void Ok()
        {
            // TryClose(true) ends ShowDialog with a true result. The key inside the response is
            // the same instance that was passed to Show, so edits made through bindings are
            // already on it.
            response = new DialogResult<UserSettings.SettingKey>(System.Windows.Forms.DialogResult.OK, SelectedConfigValue);
            TryClose(true);
        }

        /// <summary>
        /// Sets the dialog result to Cancel and closes the window.
        /// </summary>
        public void Cancel()
        {
            // Cancel still returns the edited instance, so the caller sees Cancel as the status
            // and decides whether to revert the values.
            response = new DialogResult<UserSettings.SettingKey>(System.Windows.Forms.DialogResult.Cancel, SelectedConfigValue);
            TryClose();
        }

        /// <summary>
        /// This only detaches the object.
        /// </summary>
        public void DisposeView()
        {
            // Clearing the key detaches it from the view's bindings before closing. The response
            // field is not touched here, so Show returns whatever it held before.
            SelectedConfigValue = null;
            TryClose();
        }

        public void TranslateNow()
        {
            // TranslateView is used without a null check, so it must be assigned before this is
            // called.
            TranslateView.TranslateNow();
        }

        public DialogResult<UserSettings.SettingKey> Show(UserSettings.SettingKey value, string title, Theme theme)
        {
            SelectedConfigValue = value;
            ThemeColor = WpfHelperMethods.GetLabelColor("");
            ShowButtons = true;
            // Caliburn's window manager copies each property of this ExpandoObject onto the
            // created window by name, which fixes its border style, title, size limits and taskbar
            // presence.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;
            // ShowDialog blocks until the window closes, so the response read below was set by Ok
            // or Cancel during that call. If the window closes any other way, response keeps its
            // earlier value, which is null on a first show.
            windowManager.ShowDialog(this, null, settings);
            return response;
        }
    }
}
