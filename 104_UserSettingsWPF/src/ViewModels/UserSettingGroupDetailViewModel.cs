/*
 * Shows one UserSettingGroup in a modal Caliburn.Micro dialog and hands back the user's choice.
 * Show stores the value, resets the label colour and turns the buttons on, then blocks in
 * ShowDialog. Ok or Cancel store a DialogResult in the response field and close the screen, and
 * Show then returns that field. DisposeView clears the selection and closes without touching
 * response, so Show then returns whatever response already held, which is null on first use.
 * Setting TelerikTheme also recomputes ThemeColor from the theme's name.
 */
using Caliburn.Micro;

using System.Windows.Controls;
using Telerik.Windows.Controls;
using System.Windows;

using WpfControls;
using System.Net.Http.Json;
using AutoMapper;
using WpfControls.Layout;
using System.Windows.Threading;
using UserSettingsWPF.Services;
using System.Dynamic;
using WPFDialogs.DialogResults;
using System.Linq.Expressions;
using WPFDialogs;

using UserSettingsWPF.Presentations;
using WpfControls.Layout.ViewModels;

namespace UserSettingsWPF.ViewModels
{
    public class UserSettingGroupDetailViewModel : Screen
    {
        private readonly IWindowManager windowManager;
        public ITranslateView TranslateView { get; set; }
        /// <summary>
        /// Ok and Cancel write this and Show reads it once the dialog has closed; any other way of
        /// closing leaves it unchanged.
        /// </summary>
        DialogResult<UserSettingGroup> response;

        private bool showBusyIndicator;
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

        private Telerik.Windows.Controls.Theme telerikTheme = null;
        public virtual Telerik.Windows.Controls.Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                if (telerikTheme == value)
                    return;
                telerikTheme = value;
                // ThemeColor's own setter raises its change notification, so the bound label
                // colour follows the theme.
                ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                this.NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        private UserSettingGroup selectedConfigValue;
        public UserSettingGroup SelectedConfigValue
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

        private string themeColor;
        public string ThemeColor
        {
            get
            {
                return themeColor;
            }
            set
            {
                if (themeColor == value) return;
                themeColor = value;
                NotifyOfPropertyChange(() => ThemeColor);
            }
        }

        private UserSettingGroupListViewModel listViewModel;
        public UserSettingGroupListViewModel ListViewModel
        {
            get => listViewModel;
            set
            {
                if (listViewModel == value)
                {
                    return;
                }

                // No change notification is raised, so bindings to ListViewModel are not refreshed
                // when it is assigned.
                listViewModel = value;


            }
        }

        private bool showButtons = false;
        public bool ShowButtons
        {
            get => showButtons;
            set
            {
                if (value == showButtons)
                {
                    return;
                }

                showButtons = value;
                NotifyOfPropertyChange(() => ShowButtons);
            }
        }

        public UserSettingGroupDetailViewModel(IWindowManager windowManager)
        {
            this.windowManager = windowManager;
            
        }

        public void Ok()
        {
            // TryClose(true) gives the window a dialog result of true, and response carries the
            // current selection with OK.
            response = new DialogResult<UserSettingGroup>(System.Windows.Forms.DialogResult.OK, SelectedConfigValue);
            TryClose(true);
        }

        public void Cancel()
        {
            // Cancel also carries the current selection, so callers must check the result code and
            // not only whether a value is present.
            response = new DialogResult<UserSettingGroup>(System.Windows.Forms.DialogResult.Cancel, SelectedConfigValue);
            TryClose();
        }

        public void DisposeView()
        {
            // response is not set here, so Show returns the value left by the last Ok or Cancel,
            // or null.
            SelectedConfigValue = null;
            TryClose();
        }

        public void TranslateNow()
        {
            // TranslateView has to be assigned from outside before this is called, because the
            // constructor leaves it null.
            TranslateView.TranslateNow();
        }


        public DialogResult<UserSettingGroup> Show(UserSettingGroup value, string title, Telerik.Windows.Controls.Theme theme)
        {
            SelectedConfigValue = value;


            // Resets the label colour to the one WpfHelperMethods gives for an empty theme name.
            ThemeColor = WpfHelperMethods.GetLabelColor("");
            ShowButtons = true;

            // Caliburn's window manager copies each member of this object onto the created
            // Window's property of the same name.
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;

            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 300;
            // Blocks until the window closes, by which time Ok or Cancel may have filled response.
            windowManager.ShowDialog(this, null, settings);
            return response;
        }
    }
}
