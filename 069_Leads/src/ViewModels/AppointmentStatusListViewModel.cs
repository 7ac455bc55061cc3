/*
 * Keeps an editable grid of appointment statuses in memory and writes the edits back through
 * IAppointmentStatusService. LoadData replaces the collection and marks each row Unchanged.
 * HandleNewEvent and RowDoubleClick then change rows through the detail dialog, and each row's
 * ObjectState records what SaveData must do with it. SaveData sends every row that is not
 * Unchanged to create, delete or update, swaps each saved row for the server's copy, and collects
 * failures for one error dialog. Assigning a new collection or selection list refreshes
 * RowCountText.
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
using CommonDTO.Extensions;

namespace Leads.ViewModels
{
    public class AppointmentStatusListViewModel : CommonListViewModel
    {
        /// <summary>
        /// The comparison is by reference, so assigning the same instance does nothing. Adding or
        /// removing items does not pass through this setter, so RowCountText is recomputed only
        /// when a new collection or selection list is assigned.
        /// </summary>
        public ObservableCollection<AppointmentStatus> AppointmentStatuses { get => appointmentStatuses; set { if (appointmentStatuses == value) return; appointmentStatuses = value; SetRowCountText(); NotifyOfPropertyChange(() => AppointmentStatuses); } }
        public List<AppointmentStatus> SelectedAppointmentStatuses { get => selectedAppointmentStatuses; set { if (selectedAppointmentStatuses == value) return; selectedAppointmentStatuses = value; SetRowCountText(); NotifyOfPropertyChange(() => SelectedAppointmentStatuses); } }
        /// <summary>
        /// Publishes a SelectionChangedEvent on the calling thread before the property-changed
        /// notification. The event carries the new row, which may be null, and this view model's
        /// type.
        /// </summary>
        public AppointmentStatus SelectedAppointmentStatus { get => selectedAppointmentStatus; set { if (selectedAppointmentStatus == value) return; selectedAppointmentStatus = value; EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType())); NotifyOfPropertyChange(() => this.SelectedAppointmentStatus); } }

        private readonly IAppointmentStatusService service;
        private readonly IDialogHandler dialogHandler;
        private readonly ILeadDialog leadDialog;

        private AppointmentStatus selectedAppointmentStatus;
        /// <summary>
        /// Starts empty, so SetRowCountText and SaveData can count and filter before LoadData has
        /// run.
        /// </summary>
        private ObservableCollection<AppointmentStatus> appointmentStatuses = new ObservableCollection<AppointmentStatus>();
        private List<AppointmentStatus> selectedAppointmentStatuses = new List<AppointmentStatus>();

        public AppointmentStatusListViewModel(IConfiguration configuration, IEventAggregator eventAggregator, IAppointmentStatusService service, IDialogHandler dialogHandler, ILeadDialog leadDialog) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.leadDialog = leadDialog;
        }

        /// <summary>
        /// The busy indicator is set inside try and cleared in finally, so it goes off on the error
        /// return and on an exception from the service. On failure the errors are shown and the
        /// current rows are kept.
        /// </summary>
        public override async System.Threading.Tasks.Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                var response = await service.GetAppointmentStatuses();
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load AppointmentStatuss"), response.Errors);
                    return;
                }
                AppointmentStatuses = new ObservableCollection<AppointmentStatus>(response.Data);
                // Loaded rows are marked Unchanged, so SaveData picks up only the edits made after
                // this load.
                MapAppointmentStatuses();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
        public override async System.Threading.Tasks.Task<bool> SaveData()
        {
            try
            {
                ShowBusyIndicator = true;
                // ToList takes a snapshot. The loop below removes and adds items in
                // AppointmentStatuses, which would break enumeration of the live collection.
                var changedAppointmentStatuses = AppointmentStatuses.Where<AppointmentStatus>(x => x.ObjectState != ObjectState.Unchanged).ToList<AppointmentStatus>();
                // Nothing to save counts as success, and no service call is made.
                if (!changedAppointmentStatuses.Any())
                {
                    return true;
                }
                Dictionary<string, List<CommonDTO.ErrorDTO>> errors = new Dictionary<string, List<CommonDTO.ErrorDTO>>();
                foreach (AppointmentStatus appointmentStatus in changedAppointmentStatuses)
                {
                    CommonDTO.ResponseDTO<AppointmentStatus> response;
                    if (appointmentStatus.ObjectState == ObjectState.Added)
                    {
                        response = await service.CreateAppointmentStatus(appointmentStatus);
                    }
                    else if (appointmentStatus.ObjectState == ObjectState.Deleted)
                    {
                        CommonDTO.ResponseDTO deleted = await service.DeleteAppointmentStatus(appointmentStatus.Id);
                        // A delete returns no row, so a successful delete becomes a response with
                        // null Data; the row is then removed below and not re-added.
                        response = (!deleted.Success ? new CommonDTO.ResponseDTO<AppointmentStatus>(deleted.Errors) : new CommonDTO.ResponseDTO<AppointmentStatus>
                        {
                            Success = true
                        });
                    }
                    else
                    {
                        // Any state other than Added or Deleted is sent as an update.
                        response = await service.UpdateAppointmentStatus(appointmentStatus);
                    }
                    if (!response.Success)
                    {
                        // The key is "Name - Id". Two failing rows with the same name and id, such as
                        // new rows with Id 0, share one entry and their errors are combined.
                        string errorKey = string.Format("{0} - {1}", appointmentStatus.Name, appointmentStatus.Id);
                        errors.AddErrors(errorKey, response.Errors);
                    }
                    else
                    {
                        // A saved row is replaced by the server's copy, which is appended at the
                        // end, so saved rows move to the bottom of the list. A failed row keeps
                        // its state and is sent again on the next SaveData.
                        AppointmentStatuses.Remove(appointmentStatus);
                        if (response.Data != null)
                        {
                            response.Data.ObjectState = ObjectState.Unchanged;
                            AppointmentStatuses.Add(response.Data);
                        }
                    }
                }
                // Example: three changed rows, and one update fails. The two other rows are
                // replaced, the dialog lists one key, and false is returned.
                if (errors.Any())
                {
                    dialogHandler.ShowErrors(errors);
                    return false;
                }
                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
        public override void HandleNewEvent()
        {
            // New rows get the current operator id and the Added state, so the next SaveData
            // creates them.
            var appointmentStatus = new AppointmentStatus();
            appointmentStatus.WLOperatorId = WloperatorId;
            appointmentStatus.ObjectState = ObjectState.Added;
            var dialogResult = leadDialog.ShowAppointmentStatusDetailDialog(appointmentStatus, TelerikTheme, Translation.GetTranslation("New AppointmentStatus") ?? "");
            // Only Cancel or a null result discards the row; any other dialog response adds it.
            if (dialogResult == null || dialogResult.Response == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            AppointmentStatuses.Add(appointmentStatus);
        }

        public void RowDoubleClick(AppointmentStatus value)
        {
            // Snapshots the row before the dialog edits it in place. The state is kept separately
            // and restored as well.
            AppointmentStatus originalAppointmentStatus = new AppointmentStatus();
            var originalObjectState = value.ObjectState;
            ObjectManipulator.CopyProperties(value, originalAppointmentStatus);
            var dialogResult = leadDialog.ShowAppointmentStatusDetailDialog(value, TelerikTheme, Translation.GetTranslation("Edit AppointmentStatus") ?? "");
            // Any result other than OK, including null, restores the snapshot, so a cancelled edit
            // leaves the row and its state as they were.
            if (dialogResult == null || dialogResult.Response != System.Windows.Forms.DialogResult.OK)
            {
                ObjectManipulator.CopyProperties(originalAppointmentStatus, value);
                value.ObjectState = originalObjectState;
            }
        }
        private void MapAppointmentStatuses()
        {
            foreach (AppointmentStatus appointmentStatus in AppointmentStatuses)
            {
                appointmentStatus.ObjectState = ObjectState.Unchanged;
            }
        }
        /// <summary>
        /// With no selection and 12 rows the text is "Rows: 12". With 3 of 12 rows selected it is
        /// "Rows: 3/12", using the translated word for "Rows".
        /// </summary>
        public override void SetRowCountText()
        {
            if (!SelectedAppointmentStatuses.Any())
            {
                RowCountText = string.Format("{0}: {1}", Translation.GetTranslation("Rows"), AppointmentStatuses.Count);
            }
            else
            {
                RowCountText = string.Format("{0}: {1}/{2}", Translation.GetTranslation("Rows"), SelectedAppointmentStatuses.Count, AppointmentStatuses.Count);
            }
        }
    }
}
