/*
 * Loads, creates, updates and deletes the contract configuration of the current company. If the
 * fetch fails, LoadData builds a new configuration marked Added, using defaults and
 * ShowContractDetails from the whitelabel configuration. ObjectState decides what SaveData does:
 * Unchanged makes no call, Added creates, and any other state updates. IsCreated shows whether the
 * configuration was loaded or saved. Deleting asks for confirmation and closes the program; a
 * company change reloads the data.
 */
using Caliburn.Micro;
using System;
using System.Threading.Tasks;
using CustomerContracts.Model;
using WpfControls;
using CommonDTO;
using WpfControls.Layout;
using WPFDialogs.Interfaces;
using Microsoft.Extensions.Configuration;
using Translations;
using CustomerContracts.Interfaces.Services;
using System.Windows;
using Events;

namespace CustomerContracts.ViewModels
{
    public class CompanyConfigurationViewModel : CommonDetailsViewModel
    {
        private readonly ICompanyConfigurationService service;
        private readonly IDialogHandler dialogHandler;
        private readonly IWhitelabelConfigurationService whitelabelConfigurationService;
        private CompanyConfiguration configuration;
        /// <summary>
        /// Becomes true only after a successful load or save.
        /// </summary>
        private bool isCreated = false;

        public CompanyConfigurationViewModel(IConfiguration configuration, IEventAggregator eventAggregator, ICompanyConfigurationService service, IDialogHandler dialogHandler, IWhitelabelConfigurationService whitelabelConfigurationService) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.whitelabelConfigurationService = whitelabelConfigurationService;
        }
        public CompanyConfiguration Configuration
        {
            get { return configuration; }
            set
            {
                if (configuration == value)
                {
                    return;
                }
                configuration = value;
                NotifyOfPropertyChange(() => Configuration);
            }
        }
        public bool IsCreated
        {
            get { return isCreated; }
            set
            {
                if (isCreated == value)
                {
                    return;
                }
                isCreated = value;
                NotifyOfPropertyChange(() => IsCreated);
            }
        }

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                var response = await service.GetCompanyConfiguration(CompanyId);
                // Any failed fetch, not only a missing record, is treated as "no configuration
                // yet".
                if (!response.Success)
                {
                    //Create small config for new company
                    var whitelabelResponse = await whitelabelConfigurationService.GetWhitelabelConfiguration(WloperatorId);

                    Configuration = new CompanyConfiguration()
                    {
                        ObjectState = ObjectState.Added,
                        CompanyId = CompanyId,
                        ShowContractDetails = whitelabelResponse.Success ? whitelabelResponse.Data.ShowContractDetails : true,
                        AttachOverDraftReport = true
                    };
                    IsCreated = false;

                    return;
                }
                IsCreated = true;
                Configuration = response.Data;
                // Marked Unchanged so a save with no edits makes no service call.
                Configuration.ObjectState = ObjectState.Unchanged;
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
                ShowBusyIndicator = true;

                ResponseDTO<CompanyConfiguration> response;

                // The early return still runs finally, so the busy indicator is cleared.
                if (Configuration.ObjectState == ObjectState.Unchanged)
                {
                    return true;
                }
                else if (Configuration.ObjectState == ObjectState.Added)
                {
                    response = await service.CreateCompanyConfiguration(CompanyId, Configuration);
                }
                else
                {
                    response = await service.UpdateCompanyConfiguration(CompanyId, Configuration);
                }

                if (!response.Success)
                {
                    //Show error to endUser
                    dialogHandler.ShowErrors(Translation.GetTranslation("Company Contract Configuration"), response.Errors);
                    return false;
                }

                // For Deleted, the service's update call is made above and the program closes
                // without taking the returned data.
                if (Configuration.ObjectState == ObjectState.Deleted)
                {
                    CloseProgram();
                    return true;
                }

                // The server's copy replaces the local one; with IsCreated true and state
                // Unchanged, later edits go through the update path, not create.
                Configuration = response.Data;
                Configuration.ObjectState = ObjectState.Unchanged;
                IsCreated = true;
                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
        public async void DeleteConfiguration()
        {
            // Only Yes proceeds; No and Cancel both abort without calling the service.
            var answer = MessageBox.Show(Translation.GetTranslation("Are you sure you want to delete configuration?"), Translation.GetTranslation("Company Contract Configuration"), MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
            if (answer != MessageBoxResult.Yes)
            {
                return;
            }

            var response = await service.DeleteCompanyConfiguration(CompanyId);
            if (!response.Success)
            {
                dialogHandler.ShowErrors(Translation.GetTranslation("Company Contract Configuration"), response.Errors);
                return;
            }

            // Set to Unchanged so any later SaveData on this instance returns true without a
            // service call.
            Configuration.ObjectState = ObjectState.Unchanged;
            CloseProgram();
        }

        public override async void Handle(CompanyChangedEvent message)
        {
            // The base handler runs first, and LoadData then refetches using CompanyId as it
            // stands afterwards.
            base.Handle(message);

            await LoadData();
        }
    }
}
