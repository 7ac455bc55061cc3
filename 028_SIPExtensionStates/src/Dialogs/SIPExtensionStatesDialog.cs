/*
 * Opens the detail and history dialogs for a SIP extension state by constructing their view models
 * directly with the injected service, event aggregator and window manager, so the container's
 * registrations for those view models are not used on this path.
 */
using Caliburn.Micro;
using SIPExtensionStates.Interfaces.Dialogs;
using SIPExtensionStates.Interfaces.Services;
using SIPExtensionStates.Presentation;
using SIPExtensionStates.ViewModels.Dialogs;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;

namespace SIPExtensionStates.Dialogs
{
    /// <summary>
    /// Opens the SIP extension state dialogs; each call builds a new view model.
    /// </summary>
    public class SIPExtensionStatesDialog : ISIPExtensionStatesDialog
    {
        private readonly ISIPExtensionStatesService service;
        private readonly IEventAggregator eventAggregator;
        private readonly IWindowManager windowManager;

        public SIPExtensionStatesDialog(ISIPExtensionStatesService service, IEventAggregator eventAggregator, IWindowManager windowManager)
        {
            this.service = service;
            this.eventAggregator = eventAggregator;
            this.windowManager = windowManager;
        }

        public DialogResult<SIPExtensionState> ShowSIPExtensionStatesDetailDialog(SIPExtensionState value, int wlOperatorId, Theme telerikTheme, string title)
        {
            var dialog = new SIPExtensionStatesDetailViewModel(eventAggregator, windowManager);
            // Returns the detail view model's result as is; value, operator id, theme and title
            // pass straight through.
            return dialog.Show(value, wlOperatorId, telerikTheme, title);
        }

        public async Task<DialogResult> ShowSIPExtensionStatesViewHistoryDialog(SIPExtensionState sipExtensionState, Theme telerikTheme)
        {
            var dialog = new SIPExtensionStatesViewHistoryListViewModel(service, windowManager);
            // The history dialog's Show is asynchronous, so it is awaited and its result returned
            // once it completes.
            return await dialog.Show(sipExtensionState, telerikTheme);
        }
    }
}
