/*
 * Backs a reusable modal window that shows one client secret. Show resets the stored result and
 * sets the selected value and colours. It then blocks in the window manager's ShowDialog until the
 * view closes. Ok and Cancel record a DialogResult before closing, and Show returns that record
 * once ShowDialog gives back control. Most property setters skip unchanged values and raise change
 * notifications so bound controls refresh.
 */
using Caliburn.Micro;
using IdentityWPF.Presentations;
using System.Dynamic;
using System.Windows;
using Telerik.Windows.Controls;
using WpfControls;
using WpfControls.Layout;
using WPFDialogs.DialogResults;

namespace IdentityWPF.ViewModels
{
    public class IdentityClientSecretsDetailsViewModel : Screen
    {
        private readonly IWindowManager windowManager;  //To show dialogs

        private DialogResult response;

        private bool showBusyIndicator;
        private ClientSecret selectedValue;
        private string themeColor;
        private IdentityClientSecretsViewModel listViewModel;
        public IdentityClientSecretsDetailsViewModel(IWindowManager windowManager)
        {
            this.windowManager = windowManager;
        }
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

        /// <summary>
        /// Setting a non-null theme also derives ThemeColor from the theme's name, while setting
        /// null leaves ThemeColor at its last value.
        /// </summary>
        private Theme telerikTheme = null;
        public virtual Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;
                if (value != null)
                {
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }
        public ClientSecret SelectedValue
        {
            get { return selectedValue; }
            set
            {
                if (selectedValue == value)
                    return;
                selectedValue = value;
                NotifyOfPropertyChange(() => SelectedValue);
            }
        }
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
        /// Unlike the other properties, this setter raises no change notification, so bindings to
        /// it are not refreshed when it changes.
        /// </summary>
        public IdentityClientSecretsViewModel ListViewModel
        {
            get { return listViewModel; }
            set
            {
                if (listViewModel == value)
                    return;
                listViewModel = value;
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
        #region Public methods


        public void Ok()
        {
            response = new DialogResult(System.Windows.Forms.DialogResult.OK);
            // Passing true gives the dialog window a positive result when it closes.
            TryClose(true);
        }

        public void Cancel()
        {
            response = new DialogResult(System.Windows.Forms.DialogResult.Cancel);
            // Closing through the window frame instead of Ok or Cancel leaves response unchanged,
            // so Show returns null.
            TryClose();
        }

        public void DisposeView()
        {
            // Clears the selection before closing. Response is not set here, so Show returns
            // whatever it holds, which is null unless Ok or Cancel ran first.
            SelectedValue = null;

            TryClose();
        }
        public void TranslateNow()
        {
            // Does nothing when no translator has been attached.
            if (TranslateView == null) return;
            TranslateView.TranslateNow();
        }
        #endregion

        #region Shell methods

        /// <summary>
        /// Shows re-usable window and waits for response
        /// </summary>
        public DialogResult Show(ClientSecret value, string title)
        {
            // Cleared on every call because the same instance is reused, so a result from an
            // earlier showing cannot be returned for this one.
            response = null;
            SelectedValue = value;
            // Resets the colour to the one derived from an empty theme name, replacing any colour
            // set through TelerikTheme.
            ThemeColor = WpfHelperMethods.GetLabelColor("");
            ShowButtons = true;
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;

            settings.MinWidth = 300;

            // ShowDialog blocks until the window closes, so response is read only after Ok, Cancel
            // or DisposeView has run or the frame was closed.
            windowManager.ShowDialog(this, null, settings);
            return response;
        }
        #endregion
    }
}
