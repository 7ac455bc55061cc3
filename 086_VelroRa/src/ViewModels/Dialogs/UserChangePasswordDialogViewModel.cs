/*
 * Runs a modal dialog that asks for a new password twice and returns it to the caller. Show sets
 * layout and theme values, builds the window options and the Ok and Cancel commands, then blocks
 * in the window manager's ShowDialog. Ok or Cancel stores a result in the shared response field
 * before closing, and Show returns that field once the window is gone. Ok closes only after
 * Validate passes, and Validate reports its first failing check under the title that Show stored.
 */
using Caliburn.Micro;
using Microsoft.Win32;
using System;
using System.Dynamic;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Translations;
using WpfControls;
using WpfControls.Commands;
using WpfControls.Layout;
using WPFDialogs;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;

namespace VelroRa.ViewModels.Dialogs
{
    public class UserChangePasswordDialogViewModel : Screen
    {
        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager windowManager;
        private readonly IDialogHandler dialogHandler;
        private string title;
        /// <summary>
        /// Holds what Show returns. It stays null unless Ok or Cancel runs, so closing through
        /// DisposeView or any other way gives the caller null.
        /// </summary>
        DialogResult<string> response;
        private bool showBusyIndicator;
        private string password;
        private string confirmPassword;

        public UserChangePasswordDialogViewModel(IEventAggregator eventAggregator,
            IWindowManager windowManager, IDialogHandler dialogHandler)
        {

            eventHandler = eventAggregator;
            eventHandler.Subscribe(this);
            this.windowManager = windowManager;
            this.dialogHandler = dialogHandler;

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
        private Theme telerikTheme = null;
        public virtual Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;
                // A null theme leaves ThemeColor unchanged. Any other theme recomputes the color
                // from the theme's string form.
                if (value != null)
                {
                    ThemeColor = WpfHelperMethods.GetLabelColor("" + telerikTheme);
                }
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }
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

        /// <summary>
        /// Starts at 130, and Show sets it to 186 before the view appears.
        /// </summary>
        private int gridColumnOneWidth = 130;
        public int GridColumnOneWidth
        {
            get => gridColumnOneWidth; set
            {
                if (value == gridColumnOneWidth) return;

                gridColumnOneWidth = value;
                NotifyOfPropertyChange(() => GridColumnOneWidth);
            }
        }

        private bool showButtons = false;

        public bool ShowButtons
        {
            get => showButtons; set
            {
                if (value == showButtons) return;

                showButtons = value;
                NotifyOfPropertyChange(() => ShowButtons);
            }
        }
        public string Password
        {
            get
            {
                return password;
            }

            set
            {
                if (password == value) return;
                password = value;
                NotifyOfPropertyChange(() => Password);
            }
        }
        public string ConfirmPassword
        {
            get
            {
                return confirmPassword;
            }

            set
            {
                if (confirmPassword == value) return;
                confirmPassword = value;
                NotifyOfPropertyChange(() => ConfirmPassword);
            }
        }

        /// <summary>
        /// The checks run in a fixed order: password present, confirmation present, then an exact,
        /// case-sensitive match, and only the first failure is shown. For example, "abc" and "abC"
        /// pass the first two checks and fail on Equals with NO_MATCH. Both missing-value cases use
        /// the code NO_PASSWORD. The title field is only set in Show, so calling this earlier gives
        /// the handler a null title.
        /// </summary>
        private bool Validate()
        {
            if (string.IsNullOrEmpty(Password))
            {
                dialogHandler.ShowErrors(title, new Error("NO_PASSWORD", Translation.GetTranslation("Password is not set")));
                return false;
            }
            if (string.IsNullOrEmpty(ConfirmPassword))
            {
                dialogHandler.ShowErrors(title, new Error("NO_PASSWORD", Translation.GetTranslation("Confirm password is not set")));
                return false;
            }
            if (!Password.Equals(ConfirmPassword))
            {
                dialogHandler.ShowErrors(title, new Error("NO_MATCH", Translation.GetTranslation("Password and confirm password do not match")));
                return false;
            }
            return true;
        }

        public void Ok()
        {
            bool valid = Validate();
            if (!valid)
            {
                return;
            }
            // The response must be set before TryClose, because Show reads it as soon as
            // ShowDialog returns.
            response = new DialogResult<string>(System.Windows.Forms.DialogResult.OK, Password);
            TryClose(true);
        }
        public void Cancel()
        {
            // A cancelled dialog carries a null payload, so callers should check the result code
            // before using the value.
            response = new DialogResult<string>(System.Windows.Forms.DialogResult.Cancel, null);
            TryClose();
        }
        /// <summary>
        /// Clears both entries and closes without setting response, so Show returns null in this
        /// case.
        /// </summary>
        public void DisposeView()
        {
            Password = null;
            ConfirmPassword = null;
            TryClose();
        }
        public void TranslateNow()
        {
            if (TranslateView == null) return;
            TranslateView.TranslateNow();
        }

        public SimpleDelegateCommand CancelCommand => cancelCommand;
        private SimpleDelegateCommand cancelCommand;

        public SimpleDelegateCommand OkCommand => okCommand;
        private SimpleDelegateCommand okCommand;
        /// <summary>
        /// The title is stored first so that Validate can use it in its error dialogs.
        /// </summary>
        public DialogResult<string> Show(Theme telerikTheme, string title)
        {
            this.title = title;
            ShowButtons = true;
            GridColumnOneWidth = 186;
            TelerikTheme = telerikTheme;
            // This runs after the TelerikTheme setter and replaces the theme-derived color with
            // the default. Swapping the two lines would keep the theme's color instead.
            ThemeColor = WpfHelperMethods.GetLabelColor("");
            dynamic showOptions = new ExpandoObject();
            showOptions.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            showOptions.ShowInTaskbar = true;

            showOptions.Title = title;
            showOptions.WindowState = System.Windows.WindowState.Normal;
            showOptions.ResizeMode = System.Windows.ResizeMode.NoResize;
            showOptions.MinWidth = 300;
            showOptions.MaxWidth = 600;
            showOptions.MaxHeight = 750;
            // The commands are created again on each Show, so CancelCommand and OkCommand are null
            // until the first Show. They raise no change notification, so the view picks them up
            // when it binds during ShowDialog.
            cancelCommand = new SimpleDelegateCommand((x) => Cancel());
            cancelCommand.GestureKey = Key.Escape;
            okCommand = new SimpleDelegateCommand((x) => Ok());
            // Ctrl+S runs Ok, and Escape runs Cancel.
            okCommand.GestureKey = Key.S;
            okCommand.GestureModifier = ModifierKeys.Control;

            // Clears any result from an earlier Show, so a stale value can't be returned.
            response = null;
            // This call blocks until the window closes, and only then is response read.
            windowManager.ShowDialog(this, null, showOptions);

            return response;
        }
    }

}
