/*
 * Holds the editable list of a company's mobile CID schedules and tracks each row's ObjectState
 * until a save. LoadData fetches the company's mobiles and then the schedules, and FormatData
 * stamps each schedule with the mobile list, its mobile number and a parsed start time. New rows
 * and dialog edits change only local state. SaveData later sends every row that is not Unchanged
 * to the service as a create, update or delete, then swaps in the server's copy.
 */
using ApiClients.MobileAPI;
using Caliburn.Micro;
using CommonDTO;
using Events;
using Microsoft.Extensions.Configuration;
using MobileCIDPlanner.Interfaces;
using MobileCIDPlanner.Interfaces.Services;
using MobileCIDPlanner.Presentations;
using Mobiles.Contracts.DTOs;
using Translations;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Layout;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using CommonDTO.Extensions;
using Forms = System.Windows.Forms;

namespace MobileCIDPlanner.ViewModels
{
    public class MobileScheduleListViewModel : CommonListViewModel
    {
        private readonly IDialogHandler dialogHandler;
        private readonly IMobileScheduleService service;
        private readonly IMobileClient mobileClient;
        private readonly IMobileCIDDialogHandler cidDialogHandler;


        private ObservableCollection<MobileSchedule> mobileSchedules = new ObservableCollection<MobileSchedule>();
        private List<MobileSchedule> selectedMobileSchedules = new List<MobileSchedule>();
        private MobileSchedule selectedMobileSchedule;
        private List<MobileSimpleDTO> mobiles;

        public MobileScheduleListViewModel(
            IConfiguration configuration,
            IEventAggregator eventAggregator,
            IDialogHandler dialogHandler,
            IMobileScheduleService service,
            IMobileClient mobileClient,
            IMobileCIDDialogHandler cidDialogHandler
            ) : base(configuration, eventAggregator)
        {
            this.dialogHandler = dialogHandler;
            this.service = service;
            this.mobileClient = mobileClient;
            this.cidDialogHandler = cidDialogHandler;
        }

        public ObservableCollection<MobileSchedule> MobileSchedules
        {
            get { return mobileSchedules; }
            set
            {
                if (mobileSchedules == value)
                    return;

                mobileSchedules = value;
                NotifyOfPropertyChange(() => MobileSchedules);
            }
        }

        public List<MobileSchedule> SelectedMobileSchedules
        {
            get { return selectedMobileSchedules; }
            set
            {
                if (value == selectedMobileSchedules)
                    return;

                selectedMobileSchedules = value;
                NotifyOfPropertyChange(() => SelectedMobileSchedules);
            }
        }

        public MobileSchedule SelectedMobileSchedule
        {
            get { return selectedMobileSchedule; }
            set
            {
                if (value == selectedMobileSchedule)
                    return;

                selectedMobileSchedule = value;
                // The event aggregator publishes the new value and this view model's type before
                // the bound property raises its change notification.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedMobileSchedule);
            }
        }

        public List<MobileSimpleDTO> Mobiles
        {
            get { return mobiles; }
            set
            {
                if (value == mobiles)
                    return;

                mobiles = value;
                NotifyOfPropertyChange(() => Mobiles);
            }
        }

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                // Mobiles are loaded before schedules because FormatData reads them to fill each
                // schedule's mobile list and mobile number.
                Mobiles = await mobileClient.GetMobilesSimple(CompanyId);

                ResponseDTO<List<MobileSchedule>> response = await service.GetMobileSchedules(CompanyId);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors("Load Data", response.Errors);
                    // On failure the previous rows and selection stay as they were; the finally
                    // block still runs base.LoadData and clears the busy flag.
                    return;
                }

                // Selection is cleared before the rows are replaced; setting it to null publishes
                // a SelectionChangedEvent if a row was selected.
                SelectedMobileSchedule = null;
                SelectedMobileSchedules = new List<MobileSchedule>();
                MobileSchedules = new ObservableCollection<MobileSchedule>(response.Data);

                FormatData();
            }
            finally
            {
                await base.LoadData();
                ShowBusyIndicator = false;
            }
        }

        private void FormatData()
        {
            foreach (MobileSchedule schedule in MobileSchedules)
            {
                schedule.Mobiles = Mobiles;
                schedule.MobileNumber = mobiles.Where(x => x.Id == schedule.MobileId)?.FirstOrDefault()?.MobileNumber;

                // StartTime is a string; for example "07:30" parses to 7 hours 30 minutes. If the
                // text does not parse, StartTimeFormatted keeps its earlier value.
                if (TimeSpan.TryParse(schedule.StartTime, out TimeSpan startTime))
                {
                    schedule.StartTimeFormatted = startTime;
                }

                schedule.ObjectState = ObjectState.Unchanged;
            }
        }

        public override async Task<bool> SaveData()
        {
            try
            {
                // The changes are copied into a list first, so the loop below can remove and add
                // rows in MobileSchedules without altering what it iterates. With nothing to send,
                // the method returns true and the busy indicator is never shown.
                List<MobileSchedule> changes = MobileSchedules.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();

                if (!changes.Any())
                {
                    return true;
                }

                ShowBusyIndicator = true;

                Dictionary<string, List<ErrorDTO>> groupedErrors = new Dictionary<string, List<ErrorDTO>>();

                foreach (MobileSchedule change in changes)
                {
                    ResponseDTO<MobileSchedule> response;

                    // The edited TimeSpan is written back as text before sending; for example 9
                    // hours 5 minutes becomes "09:05". The hh specifier takes only the hours part,
                    // so 1 day 2 hours 30 minutes becomes "02:30".
                    change.StartTime = change.StartTimeFormatted.HasValue ? change.StartTimeFormatted.Value.ToString(@"hh\:mm") : change.StartTime;

                    if (change.ObjectState == ObjectState.Added)
                    {
                        response = await service.CreateMobileSchedule(change);
                    }
                    else if (change.ObjectState == ObjectState.Deleted)
                    {
                        ResponseDTO deleteResponse = await service.DeleteMobileSchedule(CompanyId, change.Id);

                        // The delete call returns no schedule, so a success is wrapped as a typed
                        // response with null Data; that removes the row without adding a
                        // replacement.
                        response = deleteResponse.Success ? new ResponseDTO<MobileSchedule>() { Success = true } : new ResponseDTO<MobileSchedule>(deleteResponse.Errors);
                    }
                    else
                    {
                        response = await service.UpdateMobileSchedule(change);
                    }

                    if (!response.Success)
                    {
                        // Two failing schedules with the same Id and Title, such as new ones with Id
                        // 0, share one key and their errors are combined.
                        string errorKey = $"{change.Id} - {change.Title}";
                        groupedErrors.AddErrors(errorKey, response.Errors);
                    }
                    else
                    {
                        // A successful row is replaced by the server's copy, added at the end of
                        // the list and formatted as in FormatData, so row order changes after a
                        // save. Failed rows keep their ObjectState and are sent again on the next
                        // save.
                        MobileSchedules.Remove(change);

                        if (response.Data != null)
                        {
                            response.Data.Mobiles = Mobiles;
                            response.Data.MobileNumber = mobiles.Where(x => x.Id == response.Data.MobileId)?.FirstOrDefault()?.MobileNumber;

                            if (TimeSpan.TryParse(response.Data.StartTime, out TimeSpan startTime))
                            {
                                response.Data.StartTimeFormatted = startTime;
                            }

                            response.Data.ObjectState = ObjectState.Unchanged;

                            MobileSchedules.Add(response.Data);
                        }                        
                    }
                }

                // Every change is tried before any errors are shown, and all failures appear
                // together in one dialog. A single failure makes the method return false, but the
                // successful changes have already been sent.
                if (groupedErrors.Any())
                {
                    dialogHandler.ShowErrors(groupedErrors);
                    return false;
                }

                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public void MobileNumberChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps the row's displayed number in step after its mobile is changed in the grid; it
            // expects a selected schedule.
            SelectedMobileSchedule.MobileNumber = Mobiles.Where(x => x.Id == SelectedMobileSchedule.MobileId)?.FirstOrDefault()?.MobileNumber;
        }

        public void RowDoubleClick(MobileSchedule configValue)
        {
            // The row is snapshotted before the dialog edits it in place, so the edit can be
            // undone by copying the snapshot back.
            MobileSchedule original = new MobileSchedule();

            ObjectState originalObjectState = configValue.ObjectState;

            ObjectManipulator.CopyProperties(configValue, original);

            string body = $"{Translation.GetTranslation("Edit")}: {configValue.Id}";

            DialogResult<MobileSchedule> response = cidDialogHandler.ShowEditMobileSchedule(configValue, body, TelerikTheme);

            if (response == null || (response != null && response.Response == Forms.DialogResult.OK))
            {

            }
            else
            {
                ObjectManipulator.CopyProperties(original, configValue);

                // ObjectState is set back explicitly to the value saved before the dialog, so
                // SaveData treats the row as it did before the edit.
                configValue.ObjectState = originalObjectState;

                response.Data.MobileNumber = Mobiles.Where(x => x.Id == response.Data.MobileId)?.FirstOrDefault()?.MobileNumber;
            }
        }

        public override void HandleNewEvent()
        {
            MobileSchedule newMobileSchedule = new MobileSchedule()
            {
                ObjectState = ObjectState.Added,
                Mobiles = Mobiles.Where(x => !x.Closed.HasValue).ToList(),
                StartTimeFormatted = TimeSpan.Zero,
                StartTime = "00:00",
                StartDate = DateTime.UtcNow
            };

            string title = Translation.GetTranslation("New Mobile CID Schedule");

            DialogResult<MobileSchedule> response = cidDialogHandler.ShowEditMobileSchedule(newMobileSchedule, title, TelerikTheme);

            // Nothing is added when the dialog is cancelled or returns null; any other result adds
            // the row, and the next save creates it.
            if (response == null || response.Response == Forms.DialogResult.Cancel)
            {
                return;
            }

            response.Data.MobileNumber = Mobiles.Where(x => x.Id == response.Data.MobileId)?.FirstOrDefault()?.MobileNumber;

            MobileSchedules.Add(newMobileSchedule);
        }
    }
}
