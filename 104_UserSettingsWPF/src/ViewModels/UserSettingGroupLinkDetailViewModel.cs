/*
 * A Caliburn.Micro screen shown as a modal dialog for editing one UserSettingGroupLink, offering
 * lists of groups and setting keys to choose from. Show fills the bound properties, opens the
 * window through the window manager and waits until it closes. Ok or Cancel then stores a
 * response, which Show returns. Closing by any other route leaves response as it was: null on a
 * first use, or the previous response when the instance is reused.
 */
using Caliburn.Micro;
using System.Collections.Generic;
using System.Dynamic;
using System.Windows;
using Telerik.Windows.Controls;
using UserSettingsWPF.Presentations;
using WpfControls.Layout;

namespace UserSettingsWPF.ViewModels
{
    public class UserSettingGroupLinkDetailViewModel : Screen
    {
        private readonly IWindowManager windowManager;
        /// <summary>
        /// Written by Ok and Cancel, and read by Show only after the modal window has closed.
        /// </summary>
        WPFDialogs.DialogResults.DialogResult<UserSettingGroupLink> response;

        Telerik.Windows.Controls.Theme telerikTheme = null;
        public virtual Telerik.Windows.Controls.Theme TelerikTheme
        {
            get { return telerikTheme; }
            // The value must not be null, because ToString is called on it to derive ThemeColor.
            set
            {
                if (telerikTheme == value)
                    return;
                telerikTheme = value;
                ThemeColor = WpfControls.WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        /// <summary>
        /// Must be assigned before TranslateNow is called; it is never set inside this class.
        /// </summary>
        public ITranslateView TranslateView {get;set;}

        bool showBusyIndicator;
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

        UserSettingGroupLink selectedConfigValue;
        public UserSettingGroupLink SelectedConfigValue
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

        List<SettingKey> settings;
        public List<SettingKey> Settings
        {
            get { return settings; }
            set
            {
                if (settings == value)
                    return;
                settings = value;
                NotifyOfPropertyChange(() => Settings);
            }
        }

        List<UserSettingGroup> groups;
        public List<UserSettingGroup> Groups
        {
            get { return groups; }
            set
            {
                if (groups == value)
                    return;
                groups = value;
                NotifyOfPropertyChange(() => Groups);
            }
        }

        string themeColor;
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

        UserSettingGroupLinkListViewModel listViewModel; 
        public UserSettingGroupLinkListViewModel ListViewModel
        {
            get { return listViewModel; }
            // Unlike the other properties, this raises no change notification, so bindings to it
            // are not refreshed.
            set
            {
                if (listViewModel == value)
                    return;
                listViewModel = value;
            }
        }

        bool showButtons = false;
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

        public UserSettingGroupLinkDetailViewModel(IWindowManager windowManager)
        {
            this.windowManager = windowManager;
        }
        public void Ok()
        {
            // The response is set before closing so that Show can read it once ShowDialog returns.
            response = new WPFDialogs.DialogResults.DialogResult<UserSettingGroupLink>(System.Windows.Forms.DialogResult.OK, SelectedConfigValue);

            TryClose(true);
        }

        public void Cancel()
        {
            response = new WPFDialogs.DialogResults.DialogResult<UserSettingGroupLink>(System.Windows.Forms.DialogResult.Cancel, SelectedConfigValue);
           
            // Passing null as the dialog result instead of false still closes the window; the
            // caller can tell a cancel apart only through response.
            TryClose(null);

        }

        public void DisposeView()
        {
            // Clears the selection and closes without touching response, so Show returns whatever
            // response was stored earlier.
            SelectedConfigValue = null;
            TryClose(null);
        }

        public void TranslateNow()
        {
            // Forwards to TranslateView and throws if it is still null.
            TranslateView.TranslateNow();
        }

        /// <summary>
        /// Blocks until the dialog closes, then returns the response from Ok or Cancel.
        /// </summary>
        public WPFDialogs.DialogResults.DialogResult<UserSettingGroupLink> Show(UserSettingGroupLink value, List<UserSettingGroup> groups, List<SettingKey> settingKeys, string title, Telerik.Windows.Controls.Theme theme)
        {

            SelectedConfigValue = value;
            Settings = settingKeys;
            Groups = groups;
            ThemeColor = WpfControls.WpfHelperMethods.GetLabelColor("");
            ShowButtons = true;
            // Caliburn's window manager applies each member of this ExpandoObject to the matching
            // Window property by name, so a misspelled member sets nothing.
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;

            // Passing null as the context makes the view for this view model be found by naming
            // convention.
            windowManager.ShowDialog(this, null, settings);

            return response;
        }
    }
}
