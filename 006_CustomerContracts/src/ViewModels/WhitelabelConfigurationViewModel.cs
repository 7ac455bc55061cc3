/*
 * Loads, creates, updates or deletes the whitelabel contract configuration for the current
 * WloperatorId. LoadData treats a failed fetch as meaning no configuration exists yet. It then
 * offers an Added default with preset text templates and sets IsCreated to false, while a fetched
 * configuration is marked Unchanged and IsCreated is set to true. SaveData picks create or update
 * from ObjectState and replaces Configuration with the server copy. DeleteConfiguration asks for
 * confirmation, deletes through the service, then calls CloseProgram.
 */
using Caliburn.Micro;
using CommonDTO;
using CustomerContracts.Interfaces.Services;
using CustomerContracts.Model;
using Microsoft.Extensions.Configuration;
using System;
using System.Threading.Tasks;
using System.Windows;
using WPFDialogs.Interfaces;
using WpfControls;
using static Translations.Translation;

namespace CustomerContracts.ViewModels
{
    public class WhitelabelConfigurationViewModel : CommonDetailsViewModel
    {
        private readonly IWhitelabelConfigurationService service;
        private readonly IDialogHandler dialogHandler;

        private WhitelabelConfiguration configuration;
        /// <summary>
        /// Becomes true after a successful fetch or save.
        /// </summary>
        private bool isCreated;

        public WhitelabelConfigurationViewModel
        (
            IConfiguration configuration,
            IEventAggregator eventAggregator,
            IWhitelabelConfigurationService service,
            IDialogHandler dialogHandler
        ) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
        }

        public WhitelabelConfiguration Configuration
        {
            get => configuration;
            set
            {
                if (configuration == value)
                { }
                else
                {
                    configuration = value;
                    NotifyOfPropertyChange(() => Configuration);
                }
            }
        }

        public bool IsCreated
        {
            get => isCreated;
            set
            {
                if (isCreated == value)
                { }
                else
                {
                    isCreated = value;
                    NotifyOfPropertyChange(() => IsCreated);
                }
            }
        }

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                var response = await service.GetWhitelabelConfiguration(WloperatorId);
                if (!response.Success)
                {
                    // Default content for a new configuration. The <%...%> fields are placeholders
                    // inside the text templates.
                    Configuration = new WhitelabelConfiguration 
                    { 
                        ObjectState = WpfControls.Layout.ObjectState.Added,
                        WLOperatorId = WloperatorId,
                        ShowContractDetails = true,
                        ContractTextTemplate = "<%WhitelabelName%> aftale nr. <%ContractNumber%>",
                        ContractDetailLineTemplate = "> <%OrderLineQuantity%>x <%OrderLineProductDescription%>"
                    };
                    IsCreated = false;
                    return;
                }
                IsCreated = true;
                Configuration = response.Data;
                Configuration.ObjectState = WpfControls.Layout.ObjectState.Unchanged;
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
                // There is nothing to send, so this counts as a successful save without calling
                // the service.
                if (Configuration.ObjectState == WpfControls.Layout.ObjectState.Unchanged)
                {
                    return true;
                }

                ResponseDTO<WhitelabelConfiguration> response;
                // Modified and Deleted configurations both go through
                // UpdateWhitelabelConfiguration.
                if (Configuration.ObjectState == WpfControls.Layout.ObjectState.Added)
                {
                    response = await service.CreateWhitelabelConfiguration(WloperatorId, Configuration);
                }
                else
                {
                    response = await service.UpdateWhitelabelConfiguration(WloperatorId, Configuration);
                }


                // On failure the configuration keeps its state, so a later save sends it again.
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(GetTranslation("Whitelabel Contract Configuration"), response.Errors);
                    return false;
                }
                // A successful save of a Deleted configuration calls CloseProgram instead of
                // taking the response data.
                if (Configuration.ObjectState == WpfControls.Layout.ObjectState.Deleted)
                {
                    CloseProgram();
                    return true;
                }
                // The server copy replaces the edited object and is marked Unchanged, so a
                // repeated save sends nothing.
                Configuration = response.Data;
                Configuration.ObjectState = WpfControls.Layout.ObjectState.Unchanged;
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
            var answer = MessageBox.Show(GetTranslation("Are you sure you want to delete configuration?"), GetTranslation("Whitelabel Contract Configuration"), MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
            // Both No and Cancel abort the delete.
            if (answer != MessageBoxResult.Yes) return;

            var response = await service.DeleteWhitelabelConfiguration(WloperatorId);
            if (!response.Success)
            {
                dialogHandler.ShowErrors(GetTranslation("Whitelabel Contract Configuration"), response.Errors);
                return;
            }

            // The configuration is marked Unchanged before CloseProgram, so any later SaveData
            // returns true without calling the service.
            Configuration.ObjectState = WpfControls.Layout.ObjectState.Unchanged;
            CloseProgram();
        }
    }
}
