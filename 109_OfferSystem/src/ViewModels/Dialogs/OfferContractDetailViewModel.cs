/*
 * Shows a contract's details in a modal window and reports how that window was closed. Show copies
 * the contract's recipients into Signers, derives the signed and voided flags from its status,
 * then opens this view model through the injected window manager and blocks. Ok and Cancel store a
 * DialogResult in the shared response field before closing, and Show returns that field once the
 * dialog ends. Each bindable property raises change notification only when its value changes.
 */
using Caliburn.Micro;
using OfferSystem.Presentations;
using System.Collections.ObjectModel;
using System.Windows;
using Telerik.Windows.Controls;
using WpfControls;
using WPFDialogs.DialogResults;
using WpfControls.Layout;
using System.Linq.Expressions;
using OfferSystem.Contracts.Enums;

namespace OfferSystem.ViewModels.Dialogs
{
    /// <summary>
    /// Derives from Caliburn's Screen, so the window manager can display it and TryClose can end
    /// the dialog.
    /// </summary>
    public class OfferContractDetailViewModel : Screen
    {
        // Private
        private readonly IWindowManager windowManager;
        /// <summary>
        /// Written by Show, Ok and Cancel, then read by Show after the dialog returns.
        /// </summary>
        private DialogResult response;
        private Telerik.Windows.Controls.Theme telerikTheme = null;
        private string themeColor;
        private OfferContract contract;
        private ObservableCollection<OfferContractRecipient> signers = new ObservableCollection<OfferContractRecipient>();
        private bool contractIsSigned = false;
        private bool contractIsVoided = false;

        // Public
        public OfferContractDetailViewModel(IWindowManager windowManager)
        {
            this.windowManager = windowManager;
        }
        public WpfControls.Layout.ITranslateView TranslateView { get; set; }

        // Telerik
        public virtual Telerik.Windows.Controls.Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                // Returning early on an equal value skips both the color lookup and the
                // notification. A null value is accepted only when the field is already null,
                // because the next steps call ToString on it.
                if (telerikTheme == value)
                    return;

                telerikTheme = value;
                // Setting ThemeColor through its property raises that property's own notification,
                // so bindings to the color refresh along with the theme.
                ThemeColor = WpfControls.WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                NotifyOfPropertyChange(() => this.TelerikTheme);
            }
        }

        public string ThemeColor
        {
            get { return themeColor; }
            set
            {
                if (themeColor == value)
                    return;

                themeColor = value;
                NotifyOfPropertyChange(() => this.ThemeColor);
            }
        }

        public OfferContract Contract
        {
            get { return contract; }
            set
            {
                if (contract == value)
                    return;

                contract = value;
                NotifyOfPropertyChange(() => this.Contract);
            }
        }

        public ObservableCollection<OfferContractRecipient> Signers
        {
            get { return signers; }
            set
            {
                if (signers == value)
                    return;

                signers = value;
                NotifyOfPropertyChange(() => this.Signers);
            }
        }

        public bool ContractIsSigned
        {
            get { return contractIsSigned; }
            set
            {
                if(contractIsSigned == value)
                    return;

                contractIsSigned = value;
                NotifyOfPropertyChange(() => this.ContractIsSigned);
            }
        }

        public bool ContractIsVoided
        {
            get { return contractIsVoided; }
            set
            {
                if (contractIsVoided == value)
                    return;

                contractIsVoided = value;
                NotifyOfPropertyChange(() => this.ContractIsVoided);
            }
        }

        public void Ok()
        {
            // The result is stored before closing so Show, still waiting in ShowDialog, can return
            // it.
            this.response = new DialogResult(System.Windows.Forms.DialogResult.OK);
            // Passing true closes the window as an accepted dialog, while Cancel passes no result.
            this.TryClose(true);
        }

        public void Cancel()
        {
            this.response = new DialogResult(System.Windows.Forms.DialogResult.Cancel);
            this.TryClose();
        }

        public DialogResult Show(OfferContract contract, string title, Theme theme)
        {
            Contract = contract;
            // Copies the recipients into a new collection, so adding or removing signers here
            // leaves contract.Recipients unchanged. The contract must not be null, as this line
            // reads its Recipients.
            Signers = new ObservableCollection<OfferContractRecipient>(contract.Recipients);
            ThemeColor = WpfHelperMethods.GetLabelColor("");
            // A status can match at most one of these two checks, so both flags are never true
            // together. Any other status leaves both flags false.
            ContractIsSigned = contract.Status == EnvelopeStatus.COMPLETED;
            ContractIsVoided = contract.Status == EnvelopeStatus.VOIDED;

            // Caliburn's window manager applies each setting to the window property of the same
            // name.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 600;
            settings.MinHeight = 600;
            // ShowDialog blocks until the window closes, so response is read only after Ok, Cancel
            // or the window's own close. A close that bypasses Ok and Cancel returns Cancel.
            this.response = new DialogResult(System.Windows.Forms.DialogResult.Cancel);
            windowManager.ShowDialog(this, null, settings);

            return response;
        }
    }
}
