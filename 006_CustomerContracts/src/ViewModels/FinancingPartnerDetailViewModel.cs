/*
 * Modal edit dialog for one financing partner, shown through Caliburn.Micro's window manager. Show
 * stores the partner, opens a blocking dialog and returns whatever result Ok or Cancel recorded
 * while the dialog was open. Both results carry the same partner instance that was passed in, not
 * a copy, so the caller uses the result to decide whether to keep or revert its changes.
 */
using System.Dynamic;
using System.Runtime.CompilerServices;
using System.Windows;
using Caliburn.Micro;
using WPFDialogs.DialogResults;
using WpfControls;
using WpfControls.Layout;
using Telerik.Windows.Controls;
using CustomerContracts.Model;

namespace CustomerContracts.ViewModels
{
    public class FinancingPartnerDetailViewModel : Screen
    {
        private readonly IWindowManager windowManager;

        /// <summary>
        /// Null until Ok or Cancel runs, so a window closed any other way makes Show return null,
        /// or the result of an earlier Show on this same instance.
        /// </summary>
        private DialogResult<FinancingPartner> response;
        private bool showBusyIndicator;
        private bool showButtons = false;
        private FinancingPartner selectedConfigValue;
        private string themeColor;
        private Theme telerikTheme = null;

        public FinancingPartnerDetailViewModel(IWindowManager windowManager)
        {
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
                // Derives the label color from the theme's name, so the theme must not be null.
                ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public FinancingPartner SelectedConfigValue
        {
            get => selectedConfigValue;
            set
            {
                if (selectedConfigValue == value) return;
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
            // Recorded before closing because Show reads it as soon as ShowDialog returns.
            response = new DialogResult<FinancingPartner>(System.Windows.Forms.DialogResult.OK, SelectedConfigValue);
            TryClose(true);
        }

        public void Cancel()
        {
            // Cancel still returns the partner, which may hold edits the caller has to undo.
            response = new DialogResult<FinancingPartner>(System.Windows.Forms.DialogResult.Cancel, SelectedConfigValue);
            TryClose();
        }

        public void DisposeView()
        {
            // Closes without recording a result, so Show returns whatever response already holds.
            SelectedConfigValue = null;
            TryClose();
        }
        public void TranslateNow()
        {
            // Requires TranslateView to be set first.
            TranslateView.TranslateNow();
        }

        public DialogResult<FinancingPartner> Show(FinancingPartner value, string title, Theme theme)
        {
            SelectedConfigValue = value;
            ThemeColor = WpfHelperMethods.GetLabelColor("");
            ShowButtons = true;
            // Window settings that the window manager applies by property name to the window it
            // creates.
            dynamic derpPopup = new ExpandoObject();
            derpPopup.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            derpPopup.ShowInTaskbar = true;
            derpPopup.Title = title;
            derpPopup.WindowState = System.Windows.WindowState.Normal;
            derpPopup.ResizeMode = System.Windows.ResizeMode.NoResize;
            derpPopup.MinWidth = 300;
            // Blocks until the window closes; Ok or Cancel set response in the meantime.
            windowManager.ShowDialog(this, null, derpPopup);

            return response;
        }
    }
}
