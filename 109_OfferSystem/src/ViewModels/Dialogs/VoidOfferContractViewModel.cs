/*
 * Modal Caliburn.Micro dialog that asks for a void reason and hands it back to the caller. Show
 * clears any earlier result, sets a default label colour, and opens the view model as a dialog
 * through the window manager with fixed window settings. Ok or Cancel stores the result in the
 * private response field and closes the window, and Show then returns that field. If the window is
 * closed any other way, response stays null and Show returns null.
 */
using System.Dynamic;
using System.Windows;

using Caliburn.Micro;

using WPFDialogs.DialogResults;

using Telerik.Windows.Controls;

using DialogResult = WPFDialogs.DialogResults.DialogResult<string>;


using WpfControls;
using WpfControls.Layout;

namespace OfferSystem.ViewModels.Dialogs
{
    public class VoidOfferContractViewModel: Screen
    {
        private readonly IWindowManager windowManager;
        private DialogResult response;

        public VoidOfferContractViewModel(IWindowManager windowManager)
        {
            this.windowManager = windowManager;
        }

        public ITranslateView TranslateView { get; set; }

        private Theme telerikTheme = null;
        public virtual Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                // The equality check stops the label colour from being recomputed and change
                // notifications from being raised when the same theme is assigned again.
                if (telerikTheme == value) return;
                telerikTheme = value;
                // ThemeColor is derived from the theme's name; its own setter raises its change
                // notification.
                ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        private string themeColor;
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

        private string voidReason;
        public string VoidReason
        {
            get { return voidReason; }
            set
            {
                if (voidReason == value)
                {
                    return;
                }

                voidReason = value;
                NotifyOfPropertyChange(() => VoidReason);
            }
        }

        public void Ok()
        {
            // The result pairs the WinForms OK code with the typed reason; the alias makes this a
            // DialogResult<string>.
            response = new DialogResult(System.Windows.Forms.DialogResult.OK, VoidReason);
            // TryClose(true) closes the window as a dialog with a true result; response was set
            // first so Show sees it.
            TryClose(true);
        }

        public void Cancel()
        {
            // Cancel carries no reason, so its payload is null.
            response = new DialogResult(System.Windows.Forms.DialogResult.Cancel, null);
            TryClose();
        }

        public DialogResult Show(string title, Theme theme)
        {
            // Cleared so that reusing this instance never returns the previous dialog's answer.
            response = null;
            ThemeColor = WpfHelperMethods.GetLabelColor("");
            // An ExpandoObject is used to give the window manager named window properties such as
            // Title and MinWidth.
            dynamic config = new ExpandoObject();
            config.WindowStyle = WindowStyle.ThreeDBorderWindow;
            config.ShowInTaskbar = true;
            config.Title = title;
            config.WindowState = WindowState.Normal;
            config.ResizeMode = ResizeMode.NoResize;
            config.MinWidth = 600;
            config.MinHeight = 300;
            // ShowDialog blocks until the window closes, so response is read only after Ok or
            // Cancel has run.
            windowManager.ShowDialog(this, null, config);
            return response;
        }
    }
}
