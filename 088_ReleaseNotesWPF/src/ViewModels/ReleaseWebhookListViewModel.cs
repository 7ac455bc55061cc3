/*
 * Lists release webhooks for editing and sends pending edits to the webhook service. LoadData
 * fetches the webhooks and then the software list. It fills each webhook's SoftwareName from that
 * list by SoftwareId and marks the webhook Unchanged. Rows are edited in detail dialogs, and new
 * rows enter ReleaseWebhooks as Added before their dialog opens. SaveData then walks every row
 * whose ObjectState is not Unchanged, deletes, creates or updates it one at a time, and swaps each
 * successful row for the copy the service returns.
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
    public class ReleaseWebhookListViewModel : CommonListViewModel
    {
        private ReleaseWebhook selectedReleaseWebhook;
        private readonly IReleaseWebhookService releaseWebhookService;
        private readonly IDialogHandler dialogHandler;
        private readonly IReleaseDialogHandler releaseDialogHandler;
        private readonly ISoftwareService softwareService;
        /// <summary>
        /// Software lookup data, used to resolve webhook SoftwareName values and passed to the
        /// detail dialogs as the choices.
        /// </summary>
        private ObservableCollection<Software> softwares = new ObservableCollection<Software>();
        private ObservableCollection<ReleaseWebhook> releaseWebhooks = new ObservableCollection<ReleaseWebhook>();
        private List<ReleaseWebhook> selectedReleaseWebhooks = new List<ReleaseWebhook>();

        public ReleaseWebhookListViewModel(IConfiguration configuration, IEventAggregator eventAggregator, IReleaseWebhookService ReleaseWebhookService,
                                   IDialogHandler dialogHandler, IReleaseDialogHandler releaseDialogHandler, ISoftwareService softwareService)
                                   : base(configuration, eventAggregator)
        {
            releaseWebhookService = ReleaseWebhookService;
            this.dialogHandler = dialogHandler;
            this.releaseDialogHandler = releaseDialogHandler;
            this.softwareService = softwareService;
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
                NotifyOfPropertyChange(() => Softwares);
            }
        }

        public ObservableCollection<ReleaseWebhook> ReleaseWebhooks
        {
            get => releaseWebhooks;
            set
            {
                if (releaseWebhooks == value)
                {
                    return;
                }

                releaseWebhooks = value;
                // Only replacing the whole collection refreshes the row count text. Adding to or
                // removing from the existing collection does not pass through this setter.
                SetRowCountText();

                NotifyOfPropertyChange(() => ReleaseWebhooks);
            }
        }

        public List<ReleaseWebhook> SelectedReleaseWebhooks
        {
            get => selectedReleaseWebhooks;
            set
            {
                if (selectedReleaseWebhooks == value)
                {
                    return;
                }

                selectedReleaseWebhooks = value;
                SetRowCountText();

                NotifyOfPropertyChange(() => SelectedReleaseWebhooks);
            }
        }

        public ReleaseWebhook SelectedReleaseWebhook
        {
            get => selectedReleaseWebhook;
            set
            {
                if (selectedReleaseWebhook == value)
                {
                    return;
                }

                selectedReleaseWebhook = value;
                // Listeners receive the new item, which may be null, and this view model's type,
                // so they can tell which list raised the change. The event is published before the
                // property notification.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedReleaseWebhook);
            }
        }

        public override async Task LoadData()
        {
            try
            {
                // The tick counts bracket the whole load, and ShowLoadedTime in finally reports
                // the elapsed time even when loading stops early.
                StartTime = Environment.TickCount;

                ShowBusyIndicator = true;

                var response = await releaseWebhookService.GetReleaseWebhooks();

                // On failure the current rows and software list stay as they were. The finally
                // block still clears the busy flag and ends the first load.
                if (!response.Success)
                {
                    ShowErrors("Load Data", response.Errors);
                    return;
                }

                var softwareResponse = await softwareService.GetSoftwares();

                // A failed software load is not reported. Softwares keeps its earlier contents, so
                // some webhook names may resolve to null.
                if (softwareResponse.Success)
                {
                    Softwares = new ObservableCollection<Software>(softwareResponse.Data);
                }

                // Softwares is assigned before this, so MapReleaseWebhooks resolves names against
                // the freshly loaded list.
                ReleaseWebhooks = new ObservableCollection<ReleaseWebhook>(response.Data);

                MapReleaseWebhooks();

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

        private void MapReleaseWebhooks()
        {
            foreach (var releaseWebhook in ReleaseWebhooks)
            {
                // The first software whose Id equals SoftwareId supplies the name, and no match
                // gives null. For example, SoftwareId 3 against softwares with Ids 1 and 3 takes
                // the name of Id 3.
                releaseWebhook.SoftwareName = Softwares.Where(x => x.Id == releaseWebhook.SoftwareId).FirstOrDefault()?.Name;
                // Freshly loaded rows count as saved, so SaveData skips them until something
                // changes their state.
                releaseWebhook.ObjectState = ObjectState.Unchanged;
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
                // ToList copies the pending rows, so the loop below can remove and add items in
                // ReleaseWebhooks without disturbing its own enumeration.
                var changes = ReleaseWebhooks.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
                if (!changes.Any())
                {
                    return true;
                }

                ShowBusyIndicator = true;

                var errors = new Dictionary<string, List<Error>>();

                foreach (var ReleaseWebhook in changes)
                {
                    ReleaseWebhook updatedReleaseWebhook = null;
                    ResponseDTO response;
                    if (ReleaseWebhook.ObjectState == ObjectState.Deleted)
                    {
                        // The delete call returns no row, so updatedReleaseWebhook stays null and
                        // a successful delete only removes the row.
                        response = await releaseWebhookService.DeleteReleaseWebhook(ReleaseWebhook.Id);
                    }
                    else
                    {
                        var createOrUpdateResponse = await CreateOrUpdate(ReleaseWebhook);
                        updatedReleaseWebhook = createOrUpdateResponse?.Data;
                        response = createOrUpdateResponse;
                    }

                    if (!response.Success)
                    {
                        // The key combines Id and SoftwareName. Two failed new items with Id 0 and
                        // the same software, for example "0 - Foo", share the key and their
                        // errors are combined.
                        var errorKey = $"{ReleaseWebhook.Id} - {ReleaseWebhook.SoftwareName}";
                        // Each error code is cast to ErrorCode and shown by its enum name next to
                        // the service message.
                        var rowErrors = response.Errors.Select(x => new Error(((ErrorCode)x.ErrorCode).ToString(), x.Message)).ToList();
                        errors.AddErrors(errorKey, rowErrors);
                    }
                    else
                    {
                        // The local row is dropped and the service's returned copy is appended in
                        // its place, so an updated row moves to the end of the list. A failed row
                        // is not touched and keeps its ObjectState, so a later SaveData tries it
                        // again.
                        ReleaseWebhooks.Remove(ReleaseWebhook);
                        if (updatedReleaseWebhook != null)
                        {
                            // The returned copy does not bring a display name here, so the name is
                            // looked up again by SoftwareId.
                            updatedReleaseWebhook.SoftwareName = Softwares.Where(x => x.Id == updatedReleaseWebhook.SoftwareId).FirstOrDefault()?.Name;
                            updatedReleaseWebhook.ObjectState = ObjectState.Unchanged;
                            ReleaseWebhooks.Add(updatedReleaseWebhook);
                        }
                    }
                }

                // All pending rows are tried before any errors are shown, so one failure does not
                // stop the rest. A false result tells the caller that not every change was saved.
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

        private async Task<ResponseDTO<ReleaseWebhook>> CreateOrUpdate(ReleaseWebhook ReleaseWebhook)
        {
            // Every state other than Added that reaches this point is sent as an update.
            if (ReleaseWebhook.ObjectState == ObjectState.Added)
            {
                return await releaseWebhookService.CreateReleaseWebhook(ReleaseWebhook);
            }

            return await releaseWebhookService.UpdateReleaseWebhook(ReleaseWebhook);
        }

        public void RowDoubleClick(ReleaseWebhook ReleaseWebhook)
        {
            if (ReleaseWebhook == null)
            {
                return;
            }

            // The dialog works on the row object itself, and this method does not change its
            // ObjectState.
            releaseDialogHandler.ShowReleaseWebhookDetailDialog(ReleaseWebhook, Softwares.ToList(), TelerikTheme, "Edit");
        }

        public override void HandleNewEvent()
        {
            // The new row defaults to the first loaded software. With no software loaded, it gets
            // SoftwareId 0 and a null name.
            ReleaseWebhook newReleaseWebhook = new ReleaseWebhook { Id = 0, SoftwareId = Softwares.FirstOrDefault()?.Id ?? 0, SoftwareName = Softwares.FirstOrDefault()?.Name, ObjectState = ObjectState.Added };
            // The row is added before the dialog opens, so it already shows in the list while it
            // is being edited.
            ReleaseWebhooks.Add(newReleaseWebhook);
            var x = releaseDialogHandler.ShowReleaseWebhookDetailDialog(newReleaseWebhook, Softwares.ToList(), TelerikTheme, "New");

            // A null result or Cancel removes the row again. Any other result leaves it in the
            // list as Added until SaveData sends it to the service.
            if (x == null || x.Response == System.Windows.Forms.DialogResult.Cancel)
            {
                ReleaseWebhooks.Remove(newReleaseWebhook);
            }
        }
    }
}
