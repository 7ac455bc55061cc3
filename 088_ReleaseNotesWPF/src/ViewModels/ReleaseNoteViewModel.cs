/*
 * Edits one release note. LoadData fetches the software list, then either builds a blank draft
 * when ReleaseNoteId is 0 or loads the stored note by SoftwareId and ReleaseNoteId. MapReleaseNote
 * links the note to its software and sets ObjectState from the Id: Added for 0, Unchanged
 * otherwise. SaveData creates or updates the note according to that state, takes back the server's
 * copy and asks for the list view model to be refreshed. The isReady flag keeps HasChanges false
 * until a load has finished.
 */
using Caliburn.Micro;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using ReleaseNotesWPF.Interfaces.Services;
using ReleaseNotesWPF.Presentations;
using ReleaseSystem.Contracts.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using WpfControls;
using WpfControls.Layout;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;

namespace ReleaseNotesWPF.ViewModels
{
    public class ReleaseNoteViewModel : CommonDetailsViewModel
    {
        private readonly IReleaseNoteService releaseNoteService;
        private readonly ISoftwareService softwareService;
        private readonly IDialogHandler dialogHandler;
        private Software? selectedSoftware;
        /// <summary>
        /// Becomes true only after a load reaches MapReleaseNote; HasChanges uses it to ignore the
        /// state while loading.
        /// </summary>
        private bool isReady = false;
        /// <summary>
        /// Together with softwareId, this addresses the note to fetch; LoadData reads both, so they
        /// must be set before it runs for a stored note.
        /// </summary>
        private int releaseNoteId = 0;
        private int softwareId = 0;
        private ReleaseNote? releaseNote = null;
        private List<Software> softwares = new();

        public ReleaseNoteViewModel(IConfiguration configuration, IEventAggregator eventAggregator, IReleaseNoteService releaseNoteService, ISoftwareService softwareService, IDialogHandler dialogHandler)
            : base(configuration, eventAggregator)
        {
            this.releaseNoteService = releaseNoteService;
            this.softwareService = softwareService;
            this.dialogHandler = dialogHandler;
        }
                
        public int ReleaseNoteId
        {
            get => releaseNoteId;
            set
            {
                if (releaseNoteId == value) return;
                releaseNoteId = value;
                
                NotifyOfPropertyChange(() => ReleaseNoteId);
            }
        }

        public int SoftwareId
        {
            get => softwareId;
            set
            {
                if (softwareId == value) return;
                softwareId = value;

                NotifyOfPropertyChange(() => SoftwareId);
            }
        }

        public ReleaseNote? ReleaseNote
        {
            get => releaseNote;
            set
            {
                if (releaseNote == value) return;
                releaseNote = value;

                NotifyOfPropertyChange(() => ReleaseNote);
            }
        }

        public List<Software> Softwares
        {
            get => softwares;
            set
            {
                if (value == softwares) return;
                softwares = value;
                NotifyOfPropertyChange(() => Softwares);
            }
        }

        public Software? SelectedSoftware
        {
            get => selectedSoftware;
            set
            {
                if (value == selectedSoftware) return;
                selectedSoftware = value;
                
                NotifyOfPropertyChange(() => SelectedSoftware);
            }
        }

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                var softwareResponse = await softwareService.GetSoftwares();
                
                if (softwareResponse.Success)
                {
                    Softwares = softwareResponse.Data;
                }

                // Id 0 means a new note. It starts as a draft owned by the first software, or with
                // SoftwareId 0 when the software list is empty.
                if (ReleaseNoteId == 0)
                {
                    ReleaseNote = new ReleaseNote()
                    {
                        Id = 0,
                        SoftwareId = Softwares.FirstOrDefault()?.Id ?? 0,
                        ObjectState = ObjectState.Added,
                        IsDraft = true,
                        Released = null!
                    };
                }
                else
                {
                    var resposne = await releaseNoteService.GetReleaseNote(SoftwareId, ReleaseNoteId);

                    if (!resposne.Success)
                    {
                        ShowErrors("Load Data", resposne.Errors);
                        // Returning here skips MapReleaseNote and leaves isReady false, so
                        // HasChanges reports no changes after a failed load.
                        return;
                    }

                    ReleaseNote = resposne.Data;
                }

                MapReleaseNote();

                isReady = true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }

        }
        public void KeyCommand(ActionExecutionContext aec)
        {
            if (aec.EventArgs is KeyEventArgs)
            {
                var eventArgs = aec.EventArgs as KeyEventArgs;
                // The Control bit is tested with a mask, so other held modifiers do not block the
                // save; for Ctrl+Shift+S, (Control|Shift) & Control equals Control.
                if (eventArgs.Key == Key.S)
                {
                    if ((eventArgs.KeyboardDevice.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                    {
                        SaveChanges();
                    }
                }
            }
        }
        private void MapReleaseNote()
        {
            // With no matching software, SelectedSoftware and SoftwareName both become null.
            SelectedSoftware = Softwares.Where(x => x.Id == ReleaseNote.SoftwareId).FirstOrDefault();
            ReleaseNote.SoftwareName = SelectedSoftware?.Name;

            // The state comes from the Id alone, so a stored note is reset to Unchanged every time
            // this runs.
            ReleaseNote.ObjectState = ReleaseNote.Id == 0 ? ObjectState.Added : ObjectState.Unchanged;
        }

        public override async Task<bool> SaveData()
        {
            try
            {
                // An unchanged note is not sent and counts as saved.
                if (ReleaseNote.ObjectState == ObjectState.Unchanged)
                {
                    return true;
                }

                ShowBusyIndicator = true;

                ResponseDTO<ReleaseNote> response;

                if (ReleaseNote.ObjectState == ObjectState.Added)
                {
                    response = await releaseNoteService.CreateReleaseNote(ReleaseNote);
                }
                else
                {
                    // Every state other than Added and Unchanged goes to the update call.
                    response = await releaseNoteService.UpdateReleaseNote(ReleaseNote);
                }

                if (!response.Success)
                {
                    ShowErrors("Save Data", response.Errors);
                    return false;
                }

                // The server's copy replaces the local note, so a newly inserted note gets its Id,
                // and MapReleaseNote then sets its state to Unchanged.
                ReleaseNote = response.Data;
                MapReleaseNote();

                // Runs only after a successful save; a failed save has already returned false
                // above.
                RefreshByViewModel(nameof(ReleaseNoteListViewModel));

                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        private void ShowErrors(string message, List<ErrorDTO> errors)
        {
            var error = new List<Error>();
            foreach (var e in errors)
            {
                error.Add(new Error(((ErrorCode)e.ErrorCode).ToString(), e.Message));
            }

            dialogHandler.ShowErrors(message, errors);
        }

        public void SoftwareChanged()
        {
            // A cleared selection leaves the note's software as it was.
            if(SelectedSoftware == null)
            {
                return;
            }
            // This view model's SoftwareId and the note's SoftwareId and SoftwareName all follow
            // the selection.
            SoftwareId = SelectedSoftware.Id;
            ReleaseNote.SoftwareId = SelectedSoftware.Id;
            ReleaseNote.SoftwareName = SelectedSoftware.Name;
        }

        public override bool HasChanges
        {
            get
            {
                if (!isReady || ReleaseNote == null)
                {
                    return false;
                }

                // A new note is Added from the moment it loads, so it reports changes before
                // anything has been typed.
                return ReleaseNote.ObjectState != ObjectState.Unchanged;
            }
        }
    }
}
