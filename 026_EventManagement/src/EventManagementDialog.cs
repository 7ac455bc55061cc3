/*
 * Opens the event management module's modal dialogs: an editor for a single event type and a list
 * of grouped errors. Each call builds a new dialog view model with the shared window manager and
 * returns that dialog's result. The ShowErrors overloads all turn their input into a dictionary
 * from message to Error list. Errors that arrive as ErrorDTO lists go through MapErrors first.
 * EventManagementViewModel calls ShowEventType for new and edited rows, and calls ShowErrors once
 * after a save in which any row failed.
 */
using Caliburn.Micro;
using CommonDTO;
using EventManagement.Services;
using EventManagement.Views.Dialogs;
using WPFDialogs.DialogResults;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WPFDialogs.Presentation;
using Error = WPFDialogs.Presentation.Error;

namespace EventManagement
{
    public class EventManagementDialog : IEventManagementDialog
    {
        private readonly IWindowManager windowManager;
        private readonly IEventTypeService eventTypeService;

        public EventManagementDialog(IWindowManager windowManager, IEventTypeService eventTypeService)
        {
            this.windowManager = windowManager;
            this.eventTypeService = eventTypeService;
        }
        /// <summary>
        /// The caller takes a snapshot of the row before this call and restores it unless OK comes
        /// back, so it must not assume the passed object is left untouched on cancel.
        /// </summary>
        public DialogResult<Presentations.MobileEventTypes> ShowEventType(Presentations.MobileEventTypes selectedValue, ObservableCollection<Presentations.MobileEventTypes> allEventTypes, string title, Telerik.Windows.Controls.Theme theme)
        {
            var vm = new ViewModels.Dialogs.EventTypeDialogViewModel(windowManager, eventTypeService);
            var dialogResult = vm.Show(selectedValue, allEventTypes, title, theme);
            return dialogResult;
        }

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<Error>> errors, string title = null)
        {
            var vm = new WPFDialogs.ViewModels.ErrorsDialogViewModel(windowManager);
            var result = vm.Show(errors, title);
            return result;
        }

        public DialogResult<ErrorsResult> ShowErrors(string message, Error error, string title = null)
        {
            // Wraps one error in a one-entry dictionary keyed by the message, so ("Save failed",
            // e) becomes {"Save failed": [e]}.
            var errors = new Dictionary<string, List<Error>> { { message, new List<Error> { error } } };

            var vm = new WPFDialogs.ViewModels.ErrorsDialogViewModel(windowManager);
            return vm.Show(errors, title);
        }

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<CommonDTO.ErrorDTO>> errors, string title = null)
        {
            var errorsDictionary = new Dictionary<string, List<Error>>();
            // Keys come from an existing dictionary, so Add cannot hit a duplicate here; a null
            // errors argument throws at the foreach.
            foreach (var entry in errors)
            {
                errorsDictionary.Add(entry.Key, MapErrors(entry.Value));
            }
            return ShowErrors(errorsDictionary, title);
        }

        public DialogResult<ErrorsResult> ShowErrors(string message, List<CommonDTO.ErrorDTO> errors, string title = null)
        {
            var errorsDictionary = new Dictionary<string, List<Error>>();            
            errorsDictionary.Add(message, MapErrors(errors));

            var vm = new WPFDialogs.ViewModels.ErrorsDialogViewModel(windowManager);
            return vm.Show(errorsDictionary, title);
        }

        /// <summary>
        /// ErrorCode is passed through ToString, so the dialog shows its text form next to the
        /// message; an empty list gives an empty list and a null list throws.
        /// </summary>
        private List<Error> MapErrors(List<CommonDTO.ErrorDTO> errors)
        {
            var result = new List<Error>();
            foreach (var entry in errors)
            {
                result.Add(new Error(entry.ErrorCode.ToString(), entry.Message));
            }
            return result;
        }
    }
}
