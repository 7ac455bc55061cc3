/*
 * Edits the single whitelabel reseller record that belongs to the current WloperatorId, and uses
 * ObjectState to track whether it is new, unchanged or deleted. LoadData fetches the phone
 * connector list and then the reseller. A NOTFOUND error yields a blank Added record with the
 * buttons disabled. SaveData picks create, delete or update from ObjectState, then replaces the
 * record with the server's copy marked Unchanged, or with a fresh Added placeholder after a
 * delete. TestConnection and GetProfileData run only on an Unchanged record and call the
 * integration client; GetProfileData copies the returned profile fields onto the current record.
 */
using ApiClients.VelroRaAPI.Interfaces;
using Caliburn.Micro;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using VelroRa.Interfaces.Services;
using VelroRa.Presentations;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Translations;
using WpfControls;
using WpfControls.Layout;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;

namespace VelroRa.ViewModels
{
    public class WhitelabelResellerDetailViewModel : CommonDetailsViewModel
    {
        private readonly IWhitelabelResellerService service;
        private readonly IDialogHandler dialogHandler;
        private readonly IIntegrationClient integrationClient;
        private readonly IPhoneConnectorService phoneConnectorService;
        private WhitelabelReseller whitelabelReseller;
        /// <summary>
        /// This starts as an empty list rather than null, so bindings have a list before LoadData
        /// fills it.
        /// </summary>
        private List<PhoneConnector> phoneConnectors = [];
        /// <summary>
        /// This is true only while a stored reseller exists, as set after a successful load or
        /// save, and false for the Added placeholder.
        /// </summary>
        private bool buttonsEnabled = false;

        public WhitelabelResellerDetailViewModel(IConfiguration configuration, IEventAggregator eventAggregator, IWhitelabelResellerService service, IDialogHandler dialogHandler, IIntegrationClient integrationClient, IPhoneConnectorService phoneConnectorService) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.integrationClient = integrationClient;
            this.phoneConnectorService = phoneConnectorService;
        }

        public WhitelabelReseller WhitelabelReseller
        {
            get => whitelabelReseller;
            set
            {
                if (whitelabelReseller == value)
                    return;

                whitelabelReseller = value;
                NotifyOfPropertyChange(() => WhitelabelReseller);
            }
        }
        
        public List<PhoneConnector> PhoneConnectors
        {
            get => phoneConnectors;
            set
            {
                if (phoneConnectors == value)
                    return;

                phoneConnectors = value;
                NotifyOfPropertyChange(() => PhoneConnectors);
            }
        }

        public bool ButtonsEnabled
        {
            get => buttonsEnabled;
            set
            {
                if (buttonsEnabled == value)
                    return;

                buttonsEnabled = value;
                NotifyOfPropertyChange(() => ButtonsEnabled);
            }
        }

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                var phoneConnectorResponse = await phoneConnectorService.GetPhoneConnectors();

                // If loading connectors fails, no error is shown and the previous list is kept, so
                // the reseller still loads.
                if (phoneConnectorResponse.Success)
                    PhoneConnectors = phoneConnectorResponse.Data;

                var response = await service.GetWhitelabelReseller(WloperatorId);

                if (!response.Success)
                {
                    // Any is true if even one error is NOTFOUND, so a response that mixes NOTFOUND
                    // with other errors is treated as no record yet. Any other failure shows a
                    // dialog and leaves the current record unchanged.
                    if (!response.Errors.Any(x => x.ErrorCode == ErrorCode.NOTFOUND))
                    {
                        dialogHandler.ShowErrors("Load Whitelabel Reseller", response.Errors);
                        return;
                    }

                    ButtonsEnabled = false;
                    // The placeholder carries the operator id and the Added state, so the next
                    // SaveData takes the create branch.
                    WhitelabelReseller = new WhitelabelReseller
                    {
                        WLOperatorId = WloperatorId,
                        ObjectState = ObjectState.Added
                    };
                    return;
                }

                ButtonsEnabled = true;
                // Marking the loaded record Unchanged makes SaveData skip the service call until
                // the state changes.
                response.Data.ObjectState = ObjectState.Unchanged;
                WhitelabelReseller = response.Data;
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
                // With nothing to save, the method reports success without a call. The finally
                // block still clears the busy indicator.
                if (WhitelabelReseller.ObjectState == ObjectState.Unchanged)
                    return true;

                ShowBusyIndicator = true;

                ResponseDTO<WhitelabelReseller> response;
                if (WhitelabelReseller.ObjectState == ObjectState.Added)
                    response = await service.CreateWhitelabelReseller(WloperatorId, WhitelabelReseller);
                else if (WhitelabelReseller.ObjectState == ObjectState.Deleted)
                {
                    ResponseDTO deleteResponse = await service.DeleteWhitelabelReseller(WloperatorId);
                    // The non-generic delete result is wrapped in the generic type so the shared
                    // error check below can handle it. On success it has no Data, which is why the
                    // delete branch returns before response.Data is read.
                    response = !deleteResponse.Success ? new ResponseDTO<WhitelabelReseller>(deleteResponse.Errors) : new ResponseDTO<WhitelabelReseller> { Success = true };
                }
                else
                    response = await service.UpdateWhitelabelReseller(WloperatorId, WhitelabelReseller);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors("Save Whitelabel Reseller", response.Errors);
                    return false;
                }

                // This checks the local record, which still holds Deleted because it has not yet
                // been replaced by the response.
                if (WhitelabelReseller.ObjectState == ObjectState.Deleted)
                {
                    ButtonsEnabled = false;
                    WhitelabelReseller = new WhitelabelReseller
                    {
                        WLOperatorId = WloperatorId,
                        ObjectState = ObjectState.Added
                    };
                    return true;
                }

                // The server's copy replaces the edited object and is marked Unchanged, so a
                // repeated save does nothing until it is edited again.
                response.Data.ObjectState = ObjectState.Unchanged;
                WhitelabelReseller = response.Data;
                ButtonsEnabled = true;
                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public async Task TestConnection()
        {
            // The integration call sends only WloperatorId, not the edited object, so unsaved or
            // new data would not be part of the test.
            if (WhitelabelReseller.ObjectState != ObjectState.Unchanged)
            {
                dialogHandler.ShowErrors("Save Data", new Error("SAVE_DATA", Translation.GetTranslation("Save whitelabel reseller before testing the connection")));
                return;
            }

            try
            {
                ShowBusyIndicator = true;

                // Only the Success flag is used; the returned data is not read.
                var response = await integrationClient.GetResellerCustomer(WloperatorId);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Test Connection"), response.Errors);
                    return;
                }

                MessageBox.Show(Translation.GetTranslation("Connection is working"), Translation.GetTranslation("Test Connection"), MessageBoxButton.OK);
            }
            catch
            {
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
        public async Task GetProfileData()
        {
            // This uses the same saved-state rule as TestConnection, because the profile is looked
            // up by WloperatorId alone.
            if (WhitelabelReseller.ObjectState != ObjectState.Unchanged)
            {
                dialogHandler.ShowErrors("Save Data", new Error("SAVE_DATA", Translation.GetTranslation("Save whitelabel reseller before getting profile data")));
                return;
            }

            try
            {
                ShowBusyIndicator = true;
                
                var response = await integrationClient.GetResellerProfile(WloperatorId);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Get Profile Data"), response.Errors);
                    return;
                }

                // The values are written onto the existing object rather than replacing it, and
                // this method sets no ObjectState. Note that the profile's Phone field goes into
                // PhoneNumber.
                WhitelabelReseller.Name = response.Data.Name;
                WhitelabelReseller.Mail = response.Data.Mail;
                WhitelabelReseller.Website = response.Data.Website;
                WhitelabelReseller.PhoneNumber = response.Data.Phone;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
    }
}
