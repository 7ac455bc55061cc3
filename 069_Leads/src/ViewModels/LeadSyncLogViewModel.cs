/*
 * Loads the lead synchronisation log entries for the current WloperatorId into a grid list and
 * keeps a row-count label in step with it. LoadData replaces LeadSyncLogs in one assignment, and
 * both the list setter and the multi-selection setter call SetRowCountText. Changing the focused
 * entry publishes a SelectionChangedEvent through the shared event aggregator. Entries are shown
 * as the service delivers them, with no change-state marking.
 */
using AutoMapper;
using CommonDTO;
using EmployeeService.Contracts.DTOs;
using Leads.Extensions;
using Leads.Interfaces;
using Leads.Interfaces.Services;
using Leads.Presentation;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using WPFDialogs.Interfaces;
using Caliburn.Micro;
using Events;

namespace Leads.ViewModels
{
    public class LeadSyncLogViewModel : WpfControls.CommonListViewModel
    {
        private readonly ILeadSyncLogService service;
        private readonly IDialogHandler dialogHandler;
        private readonly ILeadDialog leadDialog;
        private LeadSyncLog selectedLeadSyncLog;
        /// <summary>
        /// Starts empty rather than null, so SetRowCountText works before the first load.
        /// </summary>
        private ObservableCollection<LeadSyncLog> leadSyncLogs = new();
        private List<LeadSyncLog> selectedLeadSyncLogs = new();

        public ObservableCollection<LeadSyncLog> LeadSyncLogs
        {
            get
            {
                return leadSyncLogs;
            }

            set
            {
                // Re-assigning the current value skips both the row-count refresh and the
                // notification.
                if (leadSyncLogs == value)
                    return;
                leadSyncLogs = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => LeadSyncLogs);
            }
        }

        public List<LeadSyncLog> SelectedLeadSyncLogs
        {
            get
            {
                return selectedLeadSyncLogs;
            }

            set
            {
                if (selectedLeadSyncLogs == value)
                    return;
                selectedLeadSyncLogs = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedLeadSyncLogs);
            }
        }

        public LeadSyncLog SelectedLeadSyncLog
        {
            get
            {
                return selectedLeadSyncLog;
            }

            set
            {
                if (selectedLeadSyncLog == value)
                    return;
                selectedLeadSyncLog = value;
                // The event is published before the property notification and carries this view
                // model's runtime type to identify the source list.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedLeadSyncLog);
            }
        }

        #region Constructor

        public LeadSyncLogViewModel(IConfiguration configuration,
                                            IEventAggregator eventAggregator,
                                            ILeadSyncLogService service,
                                            IDialogHandler dialogHandler,
                                            ILeadDialog leadDialog) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.leadDialog = leadDialog;
        }

        #endregion

        public override async Task LoadData()
        {
            try
            {
                // The finally block clears the busy flag on every exit, including the early return
                // after errors and any exception from the service.
                ShowBusyIndicator = true;

                var response = await service.GetLeadSyncLogs(WloperatorId);

                if (!response.Success)
                {
                    // On failure the errors are shown under a translated title and the previously
                    // loaded entries stay displayed.
                    dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Load LeadSyncLogs"), response.Errors);
                    return;
                }

                // Going through the property setter refreshes the row text and notifies the view.
                LeadSyncLogs = new ObservableCollection<LeadSyncLog>(response.Data);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public override void SetRowCountText()
        {
            // For 25 entries with 5 selected, the label reads "Rows: 5/25"; with none selected it
            // reads "Rows: 25".
            if (!SelectedLeadSyncLogs.Any())
                RowCountText = $"{Translations.Translation.GetTranslation("Rows")}: {LeadSyncLogs.Count}";
            else
                RowCountText = $"{Translations.Translation.GetTranslation("Rows")}: {SelectedLeadSyncLogs.Count}/{LeadSyncLogs.Count}";
        }
    }
}
