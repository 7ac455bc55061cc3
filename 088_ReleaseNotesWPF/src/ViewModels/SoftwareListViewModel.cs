/*
 * Lists software entries for editing and sends pending edits to the software service. LoadData
 * replaces Softwares with the service's list and marks every entry Unchanged. New entries are
 * appended as Added before their detail dialog opens, and edits are made on the row objects
 * themselves. SaveData walks every entry whose ObjectState is not Unchanged, deletes, creates or
 * updates each in turn, and replaces each successful entry with the copy the service returns.
 */
using Caliburn.Micro;
using CommonDTO;
using Events;
using Microsoft.Extensions.Configuration;
using ReleaseNotesWPF.Interfaces;
using ReleaseNotesWPF.Interfaces.Services;
using ReleaseNotesWPF.Presentations;
using ReleaseSystem.Contracts.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using WpfControls;
using WpfControls.Layout;
using CommonDTO.Extensions;
using Error = WPFDialogs.Presentation.Error;

namespace ReleaseNotesWPF.ViewModels
{
    public class SoftwareListViewModel : CommonListViewModel
    {
        private Software selectedSoftware;
        private readonly ISoftwareService softwareService;
        private readonly IDialogHandler dialogHandler;
        private readonly IReleaseDialogHandler releaseDialogHandler;
        private ObservableCollection<Software> softwares = new ObservableCollection<Software>();
        private List<Software> selectedSoftwares = new List<Software>();

        public SoftwareListViewModel(IConfiguration configuration, IEventAggregator eventAggregator, ISoftwareService softwareService,
                                   IDialogHandler dialogHandler, IReleaseDialogHandler releaseDialogHandler)
                                   : base(configuration, eventAggregator)
        {
            this.softwareService = softwareService;
            this.dialogHandler = dialogHandler;
            this.releaseDialogHandler = releaseDialogHandler;
        }

        public ObservableCollection<Software> Softwares
        {
            get => softwares;
            set
            {
                if (softwares == value)
                {
                    return;
                }

                softwares = value;
                // Only assigning a new collection refreshes the row count text. Adds and removes
                // on the current collection bypass this setter.
                SetRowCountText();

                NotifyOfPropertyChange(() => Softwares);
            }
        }

        public List<Software> SelectedSoftwares
        {
            get => selectedSoftwares;
            set
            {
                if (selectedSoftwares == value)
                {
                    return;
                }

                selectedSoftwares = value;
                SetRowCountText();

                NotifyOfPropertyChange(() => SelectedSoftwares);
            }
        }

        public Software SelectedSoftware
        {
            get => selectedSoftware;
            set
            {
                if (selectedSoftware == value)
                {
                    return;
                }

                selectedSoftware = value;
                // The published event carries the selected entry, possibly null, and this view
                // model's type, and it goes out before the property notification.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedSoftware);
            }
        }

        public override async Task LoadData()
        {
            try
            {
                // The start and end ticks wrap the whole load, so the finally block reports the
                // elapsed time even after an early return.
                StartTime = Environment.TickCount;

                ShowBusyIndicator = true;

                var response = await softwareService.GetSoftwares();

                // A failed load leaves the existing entries in place. The finally block still
                // clears the busy flag and sets IsFirstLoad to false.
                if (!response.Success)
                {
                    ShowErrors("Load Data", response.Errors);
                    return;
                }

                Softwares = new ObservableCollection<Software>(response.Data);

                MapSoftwares();

                await base.LoadData();
            }
            finally
            {
                ShowBusyIndicator = false;

                EndTime = Environment.TickCount;
                ShowLoadedTime();
                IsFirstLoad = false;
            }
        }

        private void MapSoftwares()
        {
            foreach (var software in Softwares)
            {
                // Loaded entries start as Unchanged, so SaveData ignores them until their state is
                // changed.
                software.ObjectState = ObjectState.Unchanged;
            }
        }

        private void ShowErrors(string message, List<ErrorDTO> errors)
        {
            List<Error> dialogErrors = new List<Error>();
            foreach (ErrorDTO error in errors)
            {
                dialogErrors.Add(new Error(((ErrorCode)error.ErrorCode).ToString(), error.Message));
            }

            dialogHandler.ShowErrors(message, errors, null, null);
        }

        public override async Task<bool> SaveData()
        {
            try
            {
                // The pending entries are copied into a separate list because the loop removes and
                // re-adds items in Softwares.
                var changes = Softwares.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
                if (!changes.Any())
                {
                    return true;
                }

                ShowBusyIndicator = true;

                var errors = new Dictionary<string, List<Error>>();

                foreach (var Software in changes)
                {
                    Software updatedSoftware = null;
                    ResponseDTO response;
                    if (Software.ObjectState == ObjectState.Deleted)
                    {
                        // The delete response carries no entry, so updatedSoftware stays null and
                        // a successful delete only removes the row.
                        response = await softwareService.DeleteSoftware(Software.Id);
                    }
                    else
                    {
                        var createOrUpdateResponse = await CreateOrUpdate(Software);
                        updatedSoftware = createOrUpdateResponse?.Data;
                        response = createOrUpdateResponse;
                    }

                    if (!response.Success)
                    {
                        // Several failed new items with Id 0 and the same Name share one key,
                        // and their errors are combined.
                        var errorKey = $"{Software.Id} - {Software.Name}";
                        // Each service error code is shown by its ErrorCode enum name alongside
                        // the message.
                        var rowErrors = response.Errors.Select(x => new Error(((ErrorCode)x.ErrorCode).ToString(), x.Message)).ToList();
                        errors.AddErrors(errorKey, rowErrors);
                    }
                    else
                    {
                        // A successful entry is replaced by the returned copy, which is appended
                        // and so moves to the end of the list. A failed entry keeps its state and
                        // is retried by the next SaveData.
                        Softwares.Remove(Software);

                        if (updatedSoftware != null)
                        {
                            updatedSoftware.ObjectState = ObjectState.Unchanged;
                            Softwares.Add(updatedSoftware);
                        }
                    }
                }

                // Errors are gathered across all entries and shown in one dialog. False means at
                // least one change did not save.
                if (errors.Any())
                {
                    dialogHandler.ShowErrors(errors, null);
                    return false;
                }

                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        private async Task<ResponseDTO<Software>> CreateOrUpdate(Software software)
        {
            // Only Added entries are created, and any other pending state is sent as an update.
            if (software.ObjectState == ObjectState.Added)
            {
                return await softwareService.CreateSoftware(software);
            }

            return await softwareService.UpdateSoftware(software);
        }

        public void RowDoubleClick(Software software)
        {
            if (software == null)
            {
                return;
            }

            // The dialog edits the entry in place, and this method does not change its
            // ObjectState.
            releaseDialogHandler.ShowSoftwareDetailDialog(software, TelerikTheme, "Edit");
        }

        public override void HandleNewEvent()
        {
            Software newSoftware = new Software { Id = 0, ObjectState = ObjectState.Added };
            // The entry is added before the dialog opens, so it is visible as a row during
            // editing.
            Softwares.Add(newSoftware);
            var x = releaseDialogHandler.ShowSoftwareDetailDialog(newSoftware, TelerikTheme, "New");

            // A null result or Cancel takes the entry back out. Otherwise it stays as Added until
            // SaveData creates it.
            if (x == null || x.Response == System.Windows.Forms.DialogResult.Cancel)
            {
                Softwares.Remove(newSoftware);
            }
        }
    }
}
