/*
 * Loads the synchronization log entries for the current CompanyId into a list screen and tracks
 * the single and multiple selections that the view reports back. LoadData asks the log service for
 * the entries and shows errors in a dialog on failure. On success it replaces the collection and
 * resets both selections. ShowBusyIndicator is cleared in a finally block.
 */
using HubSpot.Interfaces.Services;
using HubSpot.Presentations;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Caliburn.Micro;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Layout;

namespace HubSpot.ViewModels
{
    public class HubSpotSynchronizationLogViewModel : CommonListViewModel
    {
        private readonly ISynchronizationLogService service;
        private readonly IDialogHandler dialogHandler;
        private SynchronizationLog selectedSynchronizationLog;
        /// <summary>
        /// Begins empty rather than null; the view replaces it with a fresh list on each selection
        /// change.
        /// </summary>
        private List<SynchronizationLog> selectedSynchronizationLogs = new List<SynchronizationLog>();
        private ObservableCollection<SynchronizationLog> synchronizationLogs = new ObservableCollection<SynchronizationLog>();

        public HubSpotSynchronizationLogViewModel(IConfiguration configuration, 
            IEventAggregator eventAggregator, ISynchronizationLogService service, IDialogHandler dialogHandler)
            : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
        }

        public List<SynchronizationLog> SelectedSynchronizationLogs
        {
            get => selectedSynchronizationLogs;
            // Compared by reference, so assigning a new list always notifies, even when it holds
            // the same rows.
            set
            {
                if (selectedSynchronizationLogs == value)
                    return;

                selectedSynchronizationLogs = value;
                NotifyOfPropertyChange(() => SelectedSynchronizationLogs);
            }
        }
        
        public SynchronizationLog SelectedSynchronizationLog
        {
            get => selectedSynchronizationLog;
            set
            {
                if (selectedSynchronizationLog == value)
                    return;

                selectedSynchronizationLog = value;
                NotifyOfPropertyChange(() => SelectedSynchronizationLog);
            }
        }

        public ObservableCollection<SynchronizationLog> SynchronizationLogs
        {
            get => synchronizationLogs;
            set
            {
                if (synchronizationLogs == value)
                    return;

                synchronizationLogs = value;
                NotifyOfPropertyChange(() => SynchronizationLogs);
            }
        }
        
        /// <summary>
        /// On failure the current logs and selections remain as they were.
        /// </summary>
        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                var response = await service.GetSynchronizationLogs(CompanyId);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors("HubSpot Sync Log", response.Errors);
                    return;
                }

                // Every returned entry is marked Unchanged before it is shown, so freshly loaded
                // rows all start in the same state whatever the service set.
                response.Data.ForEach(x => x.ObjectState = ObjectState.Unchanged);
                // A new collection is assigned rather than refilling the old one, so the setter's
                // reference check passes and bindings get one change notification.
                SynchronizationLogs = new ObservableCollection<SynchronizationLog>(response.Data);
                // Selections are cleared because they could still refer to rows of the replaced
                // collection.
                SelectedSynchronizationLog = null;
                SelectedSynchronizationLogs = new List<SynchronizationLog>();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
    }
}
