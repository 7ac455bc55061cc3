/*
 * Edits the single contract configuration of the current operator. LoadData reads it through the
 * contract configuration service and, if that read fails, starts a new configuration marked Added
 * for WloperatorId. It also loads the offer statuses offered for selection. SaveData creates or
 * updates the configuration depending on its ObjectState and then replaces it with the service's
 * copy marked Unchanged. ContractProviders and SignerTypes list every value of their enums.
 */
using CommonDTO;
using Caliburn.Micro;
using Microsoft.Extensions.Configuration;
using OfferSystem.Contracts;
using OfferSystem.Interfaces.Services;
using OfferSystem.Presentations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WPFDialogs.Interfaces;
using WpfControls;
using OfferSystem.Contracts.Enums;
using OfferSystem.Interfaces;
using WpfControls.Layout;

namespace OfferSystem.ViewModels
{
    public class WhitelabelContractConfigurationDetailViewModel : CommonDetailsViewModel
    {
        private readonly IContractConfigurationService service;
        private readonly IOfferStatusService statusService;
        private readonly IDialogHandler dialogHandler;

        public WhitelabelContractConfigurationDetailViewModel(
            IConfiguration configuration,
            IEventAggregator eventAggregator,
            IContractConfigurationService service,
            IOfferStatusService statusService,
            IDialogHandler dialogHandler) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.statusService = statusService;
            this.dialogHandler = dialogHandler;
        }

        private WhitelabelContractConfig whitelabelContractConfig;

        public WhitelabelContractConfig WhitelabelContractConfig
        {
            get => whitelabelContractConfig;
            set
            {
                if (whitelabelContractConfig ==value)
                    return;
                
                whitelabelContractConfig = value;

                NotifyOfPropertyChange(() => WhitelabelContractConfig);
            }
        }

        private List<OfferStatus> offerStatuses = new List<OfferStatus>();

        public List<OfferStatus> OfferStatuses
        {
            get => offerStatuses;
            set
            {
                if (offerStatuses == value)
                    return;
                
                offerStatuses = value;

                NotifyOfPropertyChange(() => OfferStatuses);
            }
        }

        /// <summary>
        /// The list is built anew from the enum on every read, with values sorted by their
        /// underlying numbers.
        /// </summary>
        public List<ContractProvider> ContractProviders => ((ContractProvider[])Enum.GetValues(typeof(ContractProvider))).ToList();

        public List<SignerType> SignerTypes => ((SignerType[])Enum.GetValues(typeof(SignerType))).ToList();

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                var response = await service.GetWhitelabelContractConfig(WloperatorId);
                if (!response.Success)
                {
                    // A failed read is not reported; the user gets an empty configuration that
                    // SaveData will create.
                    WhitelabelContractConfig = new WhitelabelContractConfig
                    {
                        WLOperatorId = WloperatorId,
                        ObjectState = ObjectState.Added
                    };
                }
                else
                {
                    // It is marked Unchanged so that SaveData returns without a service call
                    // unless its state changes.
                    response.Data.ObjectState = ObjectState.Unchanged;
                    WhitelabelContractConfig = response.Data;
                }

                var statusResponse = await statusService.GetOfferStatuses();
                if (!statusResponse.Success)
                {
                    // The configuration has already been set at this point, so a failed status
                    // load only leaves OfferStatuses as it was.
                    dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Load Offer Status"), statusResponse.Errors);
                    return;
                }
                else
                {
                    OfferStatuses = new List<OfferStatus>(statusResponse.Data);
                }
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public override async Task<bool> SaveData()
        {
            try
            {
                // An unchanged configuration needs no call and counts as saved.
                if(WhitelabelContractConfig.ObjectState == ObjectState.Unchanged)
                {
                    return true;
                }

                ShowBusyIndicator = true;
                ResponseDTO<WhitelabelContractConfig> respnose;
                // Only Added leads to a create; any other changed state is sent as an update.
                if(WhitelabelContractConfig.ObjectState == ObjectState.Added)
                {
                    respnose = await service.CreateWhitelabelContractConfig(WhitelabelContractConfig);
                }
                else
                {
                    respnose = await service.UpdateWhitelabelContractConfig(WhitelabelContractConfig);
                }

                if (!respnose.Success)
                {
                    dialogHandler.ShowErrors("Save Contract Configurations", respnose.Errors);
                    // On failure the configuration keeps its state, so the next save repeats the
                    // same call.
                    return false;
                }
                // The service's copy replaces the local one and is marked Unchanged, so a
                // configuration created here is updated, not created again, on later saves.
                respnose.Data.ObjectState = ObjectState.Unchanged;
                WhitelabelContractConfig = respnose.Data;
                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
    }
}
