/*
 * Loads every release note and the software list, shows the notes in a grid with each note's
 * software name filled in, and saves pending edits back one note at a time. LoadData replaces
 * ReleaseNotes and then marks every row Unchanged, so only rows edited afterwards are sent by
 * SaveData. SaveData filters rows by ObjectState, then deletes, creates or updates each one, and
 * swaps each successful row for the server's copy. Double-click and the new command both open
 * ReleaseNoteViewModel through the event aggregator, passing the note to show.
 */
using Caliburn.Micro;
using CommonDTO;
using Events;
using Microsoft.Extensions.Configuration;
using ReleaseNotesWPF.Interfaces.Services;
using ReleaseNotesWPF.Presentations;
using ReleaseSystem.Contracts.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using WpfControls;
using WpfControls.Layout;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using CommonDTO.Extensions;

namespace ReleaseNotesWPF.ViewModels
{
    public class ReleaseNoteListViewModel : CommonListViewModel
    {
        private readonly IEventAggregator eventAggregator;
        private readonly IReleaseNoteService releaseNoteService;
        private readonly IDialogHandler dialogHandler;
        private readonly ISoftwareService softwareService;
        /// <summary>
        /// Rows bound to the grid; LoadData replaces the whole collection, while SaveData edits it
        /// in place.
        /// </summary>
        private ObservableCollection<ReleaseNote> releaseNotes = new();
        private List<ReleaseNote> selectedReleaseNotes = new();
        private ReleaseNote? selectedReleaseNote;
        /// <summary>
        /// Lookup used to turn each note's SoftwareId into a SoftwareName; if loading it fails, the
        /// previous list stays in use.
        /// </summary>
        private List<Software> softwares = new();
        
        public ReleaseNoteListViewModel(IConfiguration configuration, IEventAggregator eventAggregator, IReleaseNoteService releaseNoteService, IDialogHandler dialogHandler, ISoftwareService softwareService) : base(configuration, eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            this.releaseNoteService = releaseNoteService;
            this.dialogHandler = dialogHandler;
            this.softwareService = softwareService;
        }

        public ObservableCollection<ReleaseNote> ReleaseNotes
        {
            get => releaseNotes;
            set
            {
                // Reference comparison: setting the same collection instance again raises no
                // notification, but a new collection with equal contents does.
                if (releaseNotes == value) return;

                releaseNotes = value;
                // Only replacing the collection reaches this setter; the Add and Remove calls in
                // SaveData do not, so the row count text is rebuilt only when the collection is
                // swapped.
                SetRowCountText();
                NotifyOfPropertyChange(() => ReleaseNotes);
            }
        }

        public List<ReleaseNote> SelectedReleaseNotes
        {
            get => selectedReleaseNotes;
            set
            {
                if (selectedReleaseNotes == value) return;
                selectedReleaseNotes = value;
                
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedReleaseNotes);
            }
        }

        public ReleaseNote? SelectedReleaseNote
        {
            get => selectedReleaseNote;
            set
            {
                if (selectedReleaseNote == value) return;
                selectedReleaseNote = value;
                
                // The event carries the new note, which may be null, and this view model's type,
                // and is sent on the calling thread before the property change notification.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));

                NotifyOfPropertyChange(() => SelectedReleaseNote);
            }
        }

        public List<Software> Softwares
        {
            get => softwares;
            set
            {
                if (softwares == value) return;
                softwares = value;

                SetRowCountText();
                NotifyOfPropertyChange(() => Softwares);
            }
        }

        public async void RowDoubleClick(ReleaseNote? releaseNote)
        {
            // A null row opens nothing.
            if (releaseNote == null)
                return;

            // The details page type is ReleaseNoteViewModel and the clicked note is its payload.
            await eventAggregator.PublishOnUIThreadAsync(new OpenPageEvent(typeof(ReleaseNoteViewModel), releaseNote));
        }

        public override async Task LoadData()
        {
            try
            {
                // Tick counts measure the load; EndTime is taken in finally, so ShowLoadedTime
                // reports the time even for a failed load.
                StartTime = Environment.TickCount;
                ShowBusyIndicator = true;

                var response = await releaseNoteService.GetAllReleaseNotes();

                if (!response.Success)
                {
                    // On failure the existing rows stay as they are, and the finally block still
                    // clears the busy flag.
                    ShowErrors("Load Data", response.Errors);
                    return;
                }

                // A software failure is not fatal: the notes still load, and names are resolved
                // against whatever Softwares held before.
                var softwaresResponse = await softwareService.GetSoftwares();
                
                if (softwaresResponse.Success)
                {
                    Softwares = softwaresResponse.Data;
                }

                // ReleaseNotes is replaced before MapReleaseNotes runs, because mapping walks the
                // new collection and resets each ObjectState to Unchanged.
                ReleaseNotes = new ObservableCollection<ReleaseNote>(response.Data);
                MapReleaseNotes();
                
                await base.LoadData();
            }
            finally
            {
                ShowBusyIndicator = false;
                EndTime = Environment.TickCount;
                ShowLoadedTime();

                // Set in finally, so the first-load flag clears even when the load failed.
                IsFirstLoad = false;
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

        private void MapReleaseNotes()
        {
            foreach(var releaseNote in ReleaseNotes)
            {
                // A note whose SoftwareId matches no software gets a null SoftwareName rather than
                // an error.
                releaseNote.SoftwareName = Softwares.Where(x => x.Id == releaseNote.SoftwareId).FirstOrDefault()?.Name;    
                releaseNote.ObjectState = ObjectState.Unchanged;
            }
        }

        public override async Task<bool> SaveData()
        {
            try
            {
                // The snapshot is taken with ToList, so the loop below can remove rows from
                // ReleaseNotes and add rows to it while iterating over changes.
                var changes = ReleaseNotes.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();

                if (!changes.Any())
                {
                    // With nothing pending, success is reported without the busy indicator or any
                    // service call.
                    return true;
                }

                ShowBusyIndicator = true;

                var errors = new Dictionary<string, List<Error>>();
                
                foreach (var releaseNote in changes)
                {
                    ReleaseNote? updatedReleseNote = null;
                    ResponseDTO response;
                    if (releaseNote.ObjectState == ObjectState.Deleted)
                    {
                        // A delete is addressed by both SoftwareId and Id.
                        response = await releaseNoteService.DeleteReleaseNote(releaseNote.SoftwareId, releaseNote.Id);
                    }
                    else
                    {
                        // Added rows are created and other non-deleted rows are updated; the
                        // returned note, if any, is kept so it can replace the local row.
                        var updateResponse = await CreateOrUpdate(releaseNote);
                        updatedReleseNote = updateResponse?.Data;
                        response = updateResponse;
                    } 
                        
                    if (!response.Success)
                    {
                        // Keyed by "Id - Version". Two failed inserts that share Id 0 and a
                        // version share the key, and their errors are combined.
                        var errorKey = $"{releaseNote.Id} - {releaseNote.Version}";
                        var rowErrors = response.Errors.Select(x => new Error(((ErrorCode)x.ErrorCode).ToString(), x.Message))
                                .ToList();
                        errors.AddErrors(errorKey, rowErrors);
                        // A failed row stays in ReleaseNotes with its ObjectState kept, so the
                        // next save sends it again.
                        continue;
                    }

                    // Each successful row is removed; deleted rows are not put back, while created
                    // or updated rows are re-added below as the server's copy.
                    ReleaseNotes.Remove(releaseNote);
                                        
                    if (updatedReleseNote != null)
                    {
                        updatedReleseNote.SoftwareName = Softwares.Where(x => x.Id == updatedReleseNote.SoftwareId).FirstOrDefault()?.Name;    
                        updatedReleseNote.ObjectState = ObjectState.Unchanged;
                        // The server copy is appended at the end of the collection, so a saved row
                        // changes position.
                        ReleaseNotes.Add(updatedReleseNote);
                    }
                }

                if (errors.Any())
                {
                    // All row errors are shown together in one dialog after the loop, and false
                    // tells the caller the save was incomplete.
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

        public override bool HasChanges()
        {
            return base.HasChanges();
        }

        public override async void HandleNewEvent()
        {
            // Id 0 is the value ReleaseNoteViewModel treats as a note that is not yet stored.
            var supportData = new ReleaseNote() {
                Id = 0
            };
            
            await eventAggregator.PublishOnUIThreadAsync(new OpenPageEvent(typeof(ReleaseNoteViewModel), supportData));
        }

        private async Task<ResponseDTO<ReleaseNote>> CreateOrUpdate(ReleaseNote releaseNote)
        {
            // The caller only passes rows that are not Deleted, so any state other than Added is
            // sent as an update.
            if (releaseNote.ObjectState == ObjectState.Added)
            {
               return await releaseNoteService.CreateReleaseNote(releaseNote);
            } 
            
            return await releaseNoteService.UpdateReleaseNote(releaseNote);
        }
    }
}
