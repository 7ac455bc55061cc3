/*
 * Ribbon handler for the whitelabel contract configuration detail form. Its one command asks the
 * invitation service for an invitation for the current operator and passes the returned data to
 * Process.Start. The service and the dialog handler are resolved from DIContainer on each access,
 * so that property must be set first. While the request runs, the button is disabled and the busy
 * indicator is shown, and both are reset in finally.
 */
using Autofac;
using Events;
using OfferSystem.Interfaces.Services;
using System.Diagnostics;
using System.Windows.Forms;
using WebOrderModel;
using WPFDialogs.Interfaces;

namespace jalvoTra.RibbonClasses
{
    public class OfferWhitelabelInvitationRibbon : RibbonClass, IEventAggregatorHandler, IAutofacRibbon
    {
        private Caliburn.Micro.IEventAggregator _eventAggregator = null;
        public Caliburn.Micro.IEventAggregator EventAggregator
        {
            get { return _eventAggregator; }
            set
            {
                _eventAggregator = value;
                if (_eventAggregator != null) { _eventAggregator.Subscribe(this); }
            }
        }

        public ILifetimeScope DIContainer { get; set; }
        public IWhitelabelInvitationService InvitationService
        {   
            get
            {
                return DIContainer.Resolve<IWhitelabelInvitationService>();
            }
        }
        public IDialogHandler DialogHandler
        {
            get
            {
                return DIContainer.Resolve<IDialogHandler>();
            }
        }

        public override void OnCommand(MyjalvoTraRibbon command)
        {
            switch (command.Command)
            {
                case "GetInvitation":
                    GetInvitation();
                    break;
            }
        }

        private async void GetInvitation()
        {
            if(RadProgram.MdiChild is not OfferWhitelabelContractConfigurationDetailView detailView)
            {
                return;
            }

            try
            {
                detailView.ViewModel.ShowBusyIndicator = true;
                SetCommandVisibility("GetInvitation", false);

                // Helper.WLOperatorID is the only input; the response carries either errors or the
                // data used below.
                var response = await InvitationService.GenerateInvitation(Helper.WLOperatorID);
                if (!response.Success)
                {
                    DialogHandler.ShowErrors(Translations.Translation.GetTranslation("Get Invitation"), response.Errors);
                    // Errors are shown under the translated title and the method returns, with
                    // finally still restoring the button and busy state.
                    return;
                }

                // Runs only on success; response.Data is handed to Process.Start as it is.
                Process.Start(response.Data);
            }
            finally
            {
                SetCommandVisibility("GetInvitation", true);
                detailView.ViewModel.ShowBusyIndicator = false;
            }
        }

        #region selectedrowchanged
        public override void OnSelectedRowChanged()
        {
        }
        #endregion
    }
}
