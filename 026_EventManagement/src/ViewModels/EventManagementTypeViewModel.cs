/*
 * Holds list-screen state for event types: the bound collection, one selected row, the set of
 * selected rows and a loading caption. Each setter ignores an equal value and otherwise raises a
 * change notification through the Caliburn.Micro base, so bindings refresh only on real changes.
 * EventManagementTypesListView writes SelectedEventTypes from the grid and points the base's
 * layout, export, translation and expand hooks at itself.
 */
using Caliburn.Micro;
using EventManagement.Presentations;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace EventManagement.ViewModels
{

    public class EventManagementTypeViewModel : WpfControls.CommonListViewModel
    {
        private readonly IEventManagementDialog eventDialog;
        /// <summary>
        /// Starts as an empty collection rather than null, so bindings and the list view can use it
        /// before any load.
        /// </summary>
        private ObservableCollection<MobileEventTypes> eventTypes = new ObservableCollection<MobileEventTypes>();

        private MobileEventTypes selectedEventType;
        private List<MobileEventTypes> selectedEventTypes = new List<MobileEventTypes>();

        private string loadingText;


        public EventManagementTypeViewModel(IConfiguration configuration, IEventAggregator eventAggregator, IEventManagementDialog eventDialog) : base(configuration, eventAggregator)
        {
            this.eventDialog = eventDialog;
        }

        public ObservableCollection<MobileEventTypes> EventTypes
        {
            get { return eventTypes; }
            set
            {
                // The check compares references, so assigning a different collection always
                // notifies; edits inside the same collection rely on its own notifications.
                if (eventTypes == value) return;
                eventTypes = value;
                NotifyOfPropertyChange(() => EventTypes);
            }
        }
        public MobileEventTypes SelectedEventType
        {
            get { return selectedEventType; }
            set
            {
                if (selectedEventType == value) return;
                selectedEventType = value;
                NotifyOfPropertyChange(() => SelectedEventType);
            }
        }
        /// <summary>
        /// The list view assigns a new list on every selection change, so this setter notifies each
        /// time.
        /// </summary>
        public List<MobileEventTypes> SelectedEventTypes
        {
            get { return selectedEventTypes; }
            set
            {
                if (selectedEventTypes == value) return;
                selectedEventTypes = value;
                NotifyOfPropertyChange(() => SelectedEventTypes);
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
    }
}
