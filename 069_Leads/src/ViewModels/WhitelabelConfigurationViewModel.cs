/*
 * Loads and saves the whitelabel tenant configuration for the current WloperatorId, and starts a
 * sync of planned appointments. The ObjectState on TenantConfig drives SaveData. LoadData marks a
 * newly created config Added when no config is found and a loaded one Unchanged; any other state
 * is saved as an update. After each successful save, TenantConfig is replaced with the server's
 * returned copy.
 */
using CommonDTO;
using LeadSystem.Contracts.DTOs;
using Leads.Interfaces.Services;
using Leads.Presentation;
using Microsoft.Extensions.Configuration;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using Events;
using WpfControls;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using Telerik.Windows.Controls;
using WpfControls.Interfaces;
using WpfControls.Layout;
using Translations;

namespace Leads.ViewModels
{
    public class WhitelabelConfigurationViewModel : CommonDetailsViewModel
    {
        private readonly IWhitelabelTenantService service;
        private readonly IDialogHandler dialogHandler;
        private readonly ISyncService syncService;

        private WhitelabelTenant tenantConfig;

        public WhitelabelConfigurationViewModel(IConfiguration configuration, IEventAggregator eventAggregator,
            IWhitelabelTenantService service,
            IDialogHandler dialogHandler,
            ISyncService syncService)
            : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.syncService = syncService;
        }

        public WhitelabelTenant TenantConfig
        {
            get => tenantConfig;
            set
            {
                if (tenantConfig == value)
                    return;

                tenantConfig = value;
                NotifyOfPropertyChange(() => TenantConfig);
            }
        }

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                var response = await service.GetWhitelabelTenant(WloperatorId);
                // A failed load that carries error code 18 shows no errors. It creates a new
                // tenant marked Added instead, so the next save calls create rather than update.
                if (!response.Success && response.Errors.Any(x => x.ErrorCode == 18))
                {
                    TenantConfig = new WhitelabelTenant()
                    {
                        WLOperatorId = WloperatorId,
                        ObjectState = ObjectState.Added
                    };

                    return;
                }

                if (!response.Success)
                {
                    dialogHandler.ShowErrors("Load Whitelabel Config", response.Errors);
                    return;
                }

                // Marked Unchanged so that SaveData skips the server until the state changes.
                response.Data.ObjectState = ObjectState.Unchanged;
                TenantConfig = response.Data;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Returns true without a call when TenantConfig is null or Unchanged, and false only when
        /// the create or update fails. The finally block clears the busy indicator on every exit.
        /// </summary>
        public async override Task<bool> SaveData()
        {
            try
            {
                if (TenantConfig == null || TenantConfig.ObjectState == ObjectState.Unchanged)
                {
                    return true;
                }

                ResponseDTO<WhitelabelTenant> response;
                if(TenantConfig.ObjectState == ObjectState.Added)
                {
                    response = await service.CreateWhitelabelTenant(TenantConfig);
                }
                else
                {
                    response = await service.UpdateWhitelabelTenant(TenantConfig);
                }

                if (!response.Success)
                {
                    dialogHandler.ShowErrors("Save Whitelabel Config", response.Errors);
                    return false;
                }


                // The returned copy replaces the edited object, so later edits start from the
                // server's values with the state reset to Unchanged.
                response.Data.ObjectState = ObjectState.Unchanged;
                TenantConfig = response.Data;

                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Starts a server-side sync of planned appointments for this operator and, on success,
        /// only shows a notice.
        /// </summary>
        public async void SyncPlannedAppointments()
        {
            try
            {
                ShowBusyIndicator = true;

                var response = await syncService.SyncPlannedAppointments(WloperatorId);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Sync Planned Appointments"), response.Errors);
                    return;
                }

                MessageBox.Show(Translation.GetTranslation("Planned appointments is being synced"), Translation.GetTranslation("Sync Planned Appointments"), MessageBoxButton.OK);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
    }
}
