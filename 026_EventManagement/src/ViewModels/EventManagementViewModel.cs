/*
 * Drives the event-type management screen: it loads all types from IEventTypeService, tracks each
 * row's ObjectState, and sends every row that is not Unchanged back to the service. New and edited
 * rows go through the dialog service first. A confirmed dialog leads to SaveData, and a cancelled
 * edit restores the snapshot taken before the dialog. SaveData swaps each saved row for the
 * returned object marked Unchanged, drops deleted rows and gathers failures into one error dialog.
 * Load and save both set ShowBusyIndicator and clear it in finally, so it resets even when a
 * service call throws.
 */
using Caliburn.Micro;
using EventManagement.Services;
using Microsoft.Extensions.Configuration;
using System.Threading.Tasks;
using WPFDialogs.DialogResults;
using Translations;
using System.Runtime.CompilerServices;
using CommonDTO;
using WpfControls.Layout;
using System;
using WpfControls;
using WPFDialogs.Presentation;
using System.Collections.ObjectModel;
using EventManagement.Presentations;
using System.Linq;
using System.Collections.Generic;

namespace EventManagement.ViewModels
{
    public class EventManagementViewModel : CommonListViewModel
    {
        private readonly IEventTypeService eventService;
        private readonly IEventManagementDialog eventDialog;

        private string eventTypeManagementHeading;
        private string loadingText;
        private ObservableCollection<MobileEventTypes> eventTypes = new ObservableCollection<MobileEventTypes>();

        public EventManagementViewModel(IConfiguration configuration, IEventAggregator eventAggregator, IEventTypeService eventService, IEventManagementDialog eventDialog) : base(configuration, eventAggregator)
        {
            this.eventService = eventService;
            this.eventDialog = eventDialog;
        }

        public string EventTypeManagementHeading
        {
            get { return eventTypeManagementHeading; }
            set
            {
                if (eventTypeManagementHeading == value) return;
                eventTypeManagementHeading = value;
                NotifyOfPropertyChange(() => EventTypeManagementHeading);
            }
        }

        public override async Task LoadData()
        {
            try
            {
                LoadingText = Translation.GetTranslation("Loading") + "...";
                ShowBusyIndicator = true;

                await LoadEventTypes();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public string LoadingText
        {
            get { return loadingText; }
            set
            {
                if (loadingText == value) return;
                loadingText = value;
                NotifyOfPropertyChange(() => LoadingText);
            }
        }

        /// <summary>
        /// async void because the view invokes it as a handler; nothing can await it or observe
        /// exceptions thrown by SaveData.
        /// </summary>
        public async void RowDoubleClick(MobileEventTypes configValue)
        {
            // Snapshot taken with CopyProperties so a cancelled or closed dialog can put the row's
            // values back.
            MobileEventTypes oldValues = new MobileEventTypes();
            ObjectManipulator.CopyProperties(configValue, oldValues);
            var title = string.Format("{0}: {1}", Translation.GetTranslation("Edit"), configValue.Id);
            var response = eventDialog.ShowEventType(configValue, EventTypes, title, TelerikTheme);
            // A null result or any response other than OK is treated as a cancel.
            if (response != null && response.Response == System.Windows.Forms.DialogResult.OK)
            {
                // SaveData only saves rows in EventTypes whose state is not Unchanged, so the
                // returned item is flagged Modified before saving.
                response.Data.ObjectState = ObjectState.Modified;
                await SaveData();
                return;
            }
            ObjectManipulator.CopyProperties(oldValues, configValue);
            // ObjectState is assigned again after the copy so the row ends in the state it had
            // before the dialog opened.
            configValue.ObjectState = oldValues.ObjectState;
        }

        public override async Task<bool> SaveData()
        {
            try
            {
                ShowBusyIndicator = true;

                // ToList takes a snapshot because the loop below removes and adds items in
                // EventTypes; enumerating the live collection while it changes would throw.
                var modified = EventTypes.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
                // With nothing pending the method returns false, and finally still clears the busy
                // indicator.
                if (!modified.Any()) return false;

                var errors = new Dictionary<string, List<ErrorDTO>>();
                foreach (var eventTypeHandle in modified)
                {
                    ResponseDTO<MobileEventTypes> response;

                    if (eventTypeHandle.ObjectState == ObjectState.Added)
                    {
                        response = await eventService.CreateEventType(eventTypeHandle);
                    }
                    else if (eventTypeHandle.ObjectState == ObjectState.Deleted)
                    {
                        var deleted = await eventService.DeleteEventType(eventTypeHandle.Id);
                        // DeleteEventType's result does not carry the item, so success wraps the
                        // original row and failure carries the errors over, giving one response
                        // shape for the checks below.
                        response = deleted.Success ? new ResponseDTO<MobileEventTypes>(eventTypeHandle) : new ResponseDTO<MobileEventTypes>(deleted.Errors);
                    }
                    else
                    {
                        // Any other state that is not Unchanged, such as Modified, is sent as an
                        // update.
                        response = await eventService.UpdateEventType(eventTypeHandle);
                    }

                    if (!response.Success)
                    {
                        // The key joins name and id; two failed new rows with the same name and Id
                        // 0 get a numbered suffix so each keeps its own entry.
                        var errorKey = $"{eventTypeHandle.Name} - {eventTypeHandle.Id}";
                        // The suffix starts at 2, so duplicates read "Shift - 0", then "Shift - 0
                        // (2)", then "Shift - 0 (3)".
                        var keySuffix = 2;
                        while (errors.ContainsKey(errorKey)) errorKey = $"{eventTypeHandle.Name} - {eventTypeHandle.Id} ({keySuffix++})";
                        errors.Add(errorKey, response.Errors);
                    }
                    else
                    {
                        // The row is removed and the server's returned object is appended, so
                        // saved data such as a new Id shows up and the row moves to the end.
                        // Deleted rows are only removed. Failed rows keep their state, so the next
                        // save tries them again.
                        EventTypes.Remove(eventTypeHandle);
                        if (eventTypeHandle.ObjectState != ObjectState.Deleted)
                        {
                            response.Data.ObjectState = ObjectState.Unchanged;
                            EventTypes.Add(response.Data);
                        }
                    }
                }

                if (errors.Any())
                {
                    // Rows that saved are already replaced by this point, yet the method still
                    // returns false when any row failed.
                    eventDialog.ShowErrors(errors);
                    return false;
                }

                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// The new row joins EventTypes only after the dialog is confirmed. Only a null result or
        /// Cancel abandons it; any other response adds and saves it.
        /// </summary>
        public override async void HandleNewEvent()
        {
            MobileEventTypes newConfig = new MobileEventTypes();
            newConfig.ObjectState = ObjectState.Added;
            var title = Translation.GetTranslation("New Event Type");
            var response = eventDialog.ShowEventType(newConfig, EventTypes, title, TelerikTheme);
            if (response == null || response.Response == System.Windows.Forms.DialogResult.Cancel) return;
            EventTypes.Add(newConfig);
            await SaveData();
        }

        public async Task LoadEventTypes()
        {
            // On failure the list is replaced with an empty collection, which clears earlier rows,
            // and no error is shown.
            var response = await eventService.GetEventTypes();
            if (!response.Success)
            {
                EventTypes = new ObservableCollection<MobileEventTypes>();
                return;
            }
            EventTypes = new ObservableCollection<MobileEventTypes>(response.Data);
            // Every loaded row is set to Unchanged so that the next SaveData does not send it
            // again.
            MapEventTypes();
        }

        private void MapEventTypes()
        {
            foreach (var configValue in EventTypes)
            {
                configValue.ObjectState = ObjectState.Unchanged;
            }
        }

        public ObservableCollection<MobileEventTypes> EventTypes
        {
            get { return eventTypes; }
            set
            {
                // The check compares references, so any new collection, including the one built on
                // every load, refreshes the headings and notifies.
                if (value == eventTypes) return;
                eventTypes = value;
                UpdateHeadings();
                NotifyOfPropertyChange(() => EventTypes);
            }
        }

        private void UpdateHeadings()
        {
            // A missing translation gives an empty heading instead of null.
            EventTypeManagementHeading = Translation.GetTranslation("EventType Data") ?? "";
            LoadingText = Translation.GetTranslation("Loading") + "...";
        }
    }
}
