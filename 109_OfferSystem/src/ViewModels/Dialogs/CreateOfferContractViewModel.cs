/*
 * Runs a modal dialog for editing a contract's signer list and returns either the edited contract
 * or a cancel result. Show copies the contract's signers into an observable collection, opens the
 * window through the window manager and waits until it closes. Ok or Cancel set the response
 * field, which Show then returns. Ok writes the collection back to the contract and numbers each
 * signer by its position.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Authentication;
using Caliburn.Micro;
using OfferSystem.Models;
using OfferSystem.Presentations;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WpfControls;
using WpfControls.Layout;

namespace OfferSystem.ViewModels.Dialogs
{
    public class CreateOfferContractViewModel : Screen
    {
        private readonly IWindowManager windowManager;
        private readonly ITokenManager tokenManager;

        /// <summary>
        /// Set by Ok or Cancel and read by Show after the window closes; Show clears it first so a
        /// result from an earlier showing is never returned.
        /// </summary>
        private DialogResult<CreateContract> response;

        private string themeColor;
        private CreateContract contract;
        private Theme telerikTheme = null;

        private ObservableCollection<ContractSigner> signers = new ObservableCollection<ContractSigner>();

        public CreateOfferContractViewModel(IWindowManager windowManager, ITokenManager tokenManager)
        { 
            this.windowManager = windowManager;
            this.tokenManager = tokenManager;
        }

        public ITranslateView TranslateView { get; set; }

        public virtual Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                if (telerikTheme == value) return;

                telerikTheme = value;
                // Setting the theme also updates ThemeColor, so both properties raise change
                // notifications.
                ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString() );
                NotifyOfPropertyChange(() => TelerikTheme);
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

        public CreateContract Contract
        {
            get { return contract; }
            set
            {
                if (contract == value) return;
                contract = value;
                NotifyOfPropertyChange(() => Contract);
            }
        }

        public ObservableCollection<ContractSigner> Signers
        {
            get { return signers; }
            set
            {
                if (signers == value) return;
                signers = value;
                NotifyOfPropertyChange(() => Signers);
            }
        }

        /// <summary>
        /// Evaluated on every read rather than cached, so access is checked through the token
        /// manager each time the view reads it.
        /// </summary>
        public bool HasEditAccess => tokenManager.ValidateEmployeeAccessToFunction(10968);

        public void Ok()
        {
            // Order is zero-based and follows the list as the user left it; three signers get 0, 1
            // and 2.
            var order = 0;
            Contract.Signers = Signers.ToList();
            Contract.Signers.ForEach(x =>
            {
                x.Order = order;
                order++;
            });

            response = new DialogResult<CreateContract>(System.Windows.Forms.DialogResult.OK, Contract);
            TryClose(true);
        }
        public void Cancel()
        {
            // Only Ok assigns Contract.Signers, so changes made to the signer list here are not
            // copied back.
            response = new DialogResult<CreateContract>(System.Windows.Forms.DialogResult.Cancel, null);
            TryClose();
        }

        public DialogResult<CreateContract> Show(CreateContract contract, string title, Theme theme)
        {
            response = null;
            Contract = contract;
            // A separate collection, so adding, removing or reordering signers leaves
            // contract.Signers unchanged until Ok.
            Signers = new ObservableCollection<ContractSigner>(contract.Signers);
            ThemeColor = WpfHelperMethods.GetLabelColor("");
            // ExpandoObject acts as a name-to-value dictionary, which Caliburn.Micro applies to
            // the window as property settings.
            dynamic dialogSettings = new System.Dynamic.ExpandoObject();
            dialogSettings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            dialogSettings.ShowInTaskbar = true;
            dialogSettings.Title = title;
            dialogSettings.WindowState = WindowState.Normal;
            dialogSettings.ResizeMode = ResizeMode.NoResize;
            dialogSettings.MinWidth = 600;
            dialogSettings.MinHeight = 600;
            // ShowDialog blocks until the window closes, so response is already set when the next
            // line reads it.
            windowManager.ShowDialog(this, null, dialogSettings);
            // Closing the window without Ok or Cancel leaves response null.
            return response;
        }
    }
}
