/*
 * Keeps one token in CloudFactoryToken and drives its lifecycle from ObjectState. LoadData marks a
 * not-found result Added and a successful read Unchanged, and the row's own tracking turns edits
 * into Modified. SaveData picks create or update from that state and stores the returned token as
 * Unchanged. The busy indicator is raised and lowered around each call in try/finally, so it also
 * clears on errors and early returns.
 */
using ApiClients.CloudFactoryAPI.Interfaces;
using Caliburn.Micro;
using CommonDTO;
using GarbeVia.Interfaces.Services;
using GarbeVia.Presentations;
using Microsoft.Extensions.Configuration;
using System.Linq;
using System.Threading.Tasks;
using Translations;
using WpfControls;
using WpfControls.Layout;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using CloudFactoryErrorCode = CloudFactorySystem.Contracts.Enums.ErrorCode;

namespace GarbeVia.ViewModels
{
    /// <summary>
    /// The distributor token of the operator: loaded on open, saved as an insert when the operator
    /// has none yet, and read again after the service has refreshed the tokens.
    /// </summary>
    public class CloudFactoryTokenDetailViewModel : CommonDetailsViewModel
    {
        private readonly ICloudFactoryTokenService service;
        private readonly IDialogHandler dialogHandler;
        private readonly IDeveloperClient developerClient;
        /// <summary>
        /// This stays null until LoadData sets it. SaveData reads its ObjectState without a null
        /// check, so saving must follow a load that set a token.
        /// </summary>
        private CloudFactoryToken cloudFactoryToken;

        public CloudFactoryTokenDetailViewModel(IConfiguration configuration, IEventAggregator eventAggregator, ICloudFactoryTokenService service, IDialogHandler dialogHandler, IDeveloperClient developerClient) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.developerClient = developerClient;
        }

        public CloudFactoryToken CloudFactoryToken
        {
            get => cloudFactoryToken;
            set
            {
                if (cloudFactoryToken == value)
                    return;

                cloudFactoryToken = value;
                NotifyOfPropertyChange(() => CloudFactoryToken);
            }
        }

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                var response = await service.GetCloudFactoryToken(WloperatorId);

                // Any other error is shown and the token is left as it was, which may still be
                // null.
                if (!response.Success)
                {
                    // An operator without a token gets a new one to fill in, which SaveData creates.
                    if (!response.Errors.Any(x => x.ErrorCode == (int)CloudFactoryErrorCode.CLOUD_FACTORY_TOKEN_NOT_FOUND))
                    {
                        dialogHandler.ShowErrors(Translation.GetTranslation("Load Cloud Factory Token"), response.Errors);
                        return;
                    }

                    // Added is set in the initializer, and because the tracking only moves
                    // Unchanged rows, the state stays Added while the user fills the token in.
                    CloudFactoryToken = new CloudFactoryToken
                    {
                        WLOperatorId = WloperatorId,
                        ObjectState = ObjectState.Added
                    };
                    return;
                }

                // The state is reset before the token is published, so the freshly mapped token
                // shows as unedited and SaveData skips it until the user changes something.
                response.Data.ObjectState = ObjectState.Unchanged;
                CloudFactoryToken = response.Data;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Creates or updates the token by its ObjectState. Returns true without a call when
        /// nothing changed, false after showing errors.
        /// </summary>
        public override async Task<bool> SaveData()
        {
            try
            {
                if (CloudFactoryToken.ObjectState == ObjectState.Unchanged)
                    return true;

                ShowBusyIndicator = true;

                ResponseDTO<CloudFactoryToken> response;
                // Modified, and any other state that is not Unchanged or Added, takes the update
                // branch.
                if (CloudFactoryToken.ObjectState == ObjectState.Added)
                    response = await service.CreateCloudFactoryToken(WloperatorId, CloudFactoryToken);
                else
                    response = await service.UpdateCloudFactoryToken(WloperatorId, CloudFactoryToken);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Save Cloud Factory Token"), response.Errors);
                    return false;
                }

                // The service's copy replaces the edited instance, and marking it Unchanged makes
                // a second SaveData a no-op until the next edit.
                response.Data.ObjectState = ObjectState.Unchanged;
                CloudFactoryToken = response.Data;
                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Asks the service to refresh the distributor tokens, then reads the operator's token again.
        /// </summary>
        public async Task RefreshTokens()
        {
            try
            {
                ShowBusyIndicator = true;

                // A false result shows one constructed error and returns before the reload, so the
                // old token stays on screen.
                if (!await developerClient.RefreshTokens())
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Refresh Tokens"), new Error("REFRESH_TOKENS", Translation.GetTranslation("The tokens were not refreshed")));
                    return;
                }
            }
            finally
            {
                ShowBusyIndicator = false;
            }

            // This sits outside the try, so the indicator is lowered before LoadData raises it
            // again. The reload runs only after a successful refresh.
            await LoadData();
        }
    }
}
