/*
 * Shows a read-only list of appointment sync log entries for the current operator. LoadData
 * fetches them through IAppointmentSyncLogService with WloperatorId and replaces the collection,
 * which refreshes the row count. No create, edit or save path is defined here, and the ObjectState
 * of loaded rows is left as received.
 */
using Caliburn.Micro;
using Leads.Extensions;
using Leads.Interfaces;
using Leads.Interfaces.Services;
using Leads.Presentation;
using Microsoft.Extensions.Configuration;
using WpfControls;
using WpfControls.Layout;
using System.Collections.Generic;
using WPFDialogs.Interfaces;
using System.Windows;
using WpfControls.Layout.Events;
using Translations;
using System.Linq;
using System.Collections.ObjectModel;
using Events;
using System;

namespace Leads.ViewModels
{
    public class AppointmentSyncLogViewModel : CommonListViewModel
    {
        public ObservableCollection<AppointmentSyncLog> AppointmentSyncLogs { get => appointmentSyncLogs; set { if (appointmentSyncLogs == value) return; appointmentSyncLogs = value; SetRowCountText(); NotifyOfPropertyChange(() => AppointmentSyncLogs); } }
        public List<AppointmentSyncLog> SelectedAppointmentSyncLogs { get => selectedAppointmentSyncLogs; set { if (selectedAppointmentSyncLogs == value) return; selectedAppointmentSyncLogs = value; SetRowCountText(); NotifyOfPropertyChange(() => SelectedAppointmentSyncLogs); } }
        /// <summary>
        /// Publishes a SelectionChangedEvent with the new entry, which may be null, and this view
        /// model's type before notifying the view.
        /// </summary>
        public AppointmentSyncLog SelectedAppointmentSyncLog { get => selectedAppointmentSyncLog; set { if (selectedAppointmentSyncLog == value) return; selectedAppointmentSyncLog = value; EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType())); NotifyOfPropertyChange(() => this.SelectedAppointmentSyncLog); } }

        private readonly IAppointmentSyncLogService service;
        private readonly IDialogHandler dialogHandler;
        private readonly ILeadDialog leadDialog;

        private AppointmentSyncLog selectedAppointmentSyncLog;
        /// <summary>
        /// Starts empty, so the row count can be formed before the first load.
        /// </summary>
        private ObservableCollection<AppointmentSyncLog> appointmentSyncLogs = new ObservableCollection<AppointmentSyncLog>();
        private List<AppointmentSyncLog> selectedAppointmentSyncLogs = new List<AppointmentSyncLog>();

        public AppointmentSyncLogViewModel(IConfiguration configuration, IEventAggregator eventAggregator, IAppointmentSyncLogService service, IDialogHandler dialogHandler, ILeadDialog leadDialog) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.leadDialog = leadDialog;
        }

        /// <summary>
        /// The busy indicator is cleared in finally, which covers the error return and exceptions.
        /// On failure the previous entries stay and the errors are shown under the translated
        /// title.
        /// </summary>
        public override async System.Threading.Tasks.Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                var response = await service.GetAppointmentSyncLogs(WloperatorId);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load AppointmentSyncLogs"), response.Errors);
                    return;
                }
                // Assigning a new collection goes through the setter, which recomputes
                // RowCountText.
                AppointmentSyncLogs = new ObservableCollection<AppointmentSyncLog>(response.Data);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
        /// <summary>
        /// Example: 40 entries with none selected give "Rows: 40"; with 5 selected the text is
        /// "Rows: 5/40".
        /// </summary>
        public override void SetRowCountText()
        {
            if (!SelectedAppointmentSyncLogs.Any())
            {
                RowCountText = string.Format("{0}: {1}", Translation.GetTranslation("Rows"), AppointmentSyncLogs.Count);
            }
            else
            {
                RowCountText = string.Format("{0}: {1}/{2}", Translation.GetTranslation("Rows"), SelectedAppointmentSyncLogs.Count, AppointmentSyncLogs.Count);
            }
        }
    }
}
