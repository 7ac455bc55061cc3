/*
 * Opens the SIP extension dialogs. Each Show method builds a new view model from dependencies
 * injected into the constructor, passes its arguments on to that view model's Show, and returns
 * the result. The history dialog is awaited, while the group update and detail dialogs return
 * their result synchronously. The view models are created with new, not resolved from the
 * container, so the arguments passed here must track their constructors.
 */
using Authentication;
using Caliburn.Micro;
using elbeLix;
using SIPExtensionSystem.Interfaces.Dialogs;
using SIPExtensionSystem.Interfaces.Services;
using SIPExtensionSystem.Presentation;
using SIPExtensionSystem.ViewModels.Dialogs;
using System.Collections.Generic;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;

namespace SIPExtensionSystem.Dialogs
{
    public class SIPExtensionSystemDialog : ISIPExtensionSystemDialog
    {
        private readonly ISIPExtensionSystemService sipExtensionService;
        private readonly IEventAggregator eventAggregator;
        private readonly IWindowManager windowManager;
        private readonly ITokenManager tokenManager;

        public SIPExtensionSystemDialog(ISIPExtensionSystemService sipExtensionService,
         IEventAggregator eventAggregator,
         IWindowManager windowManager,
         ITokenManager tokenManager)
        {
            this.sipExtensionService = sipExtensionService;
            this.eventAggregator = eventAggregator;
            this.windowManager = windowManager;
            this.tokenManager = tokenManager;
        }

        public async Task<DialogResult> ShowSIPExtensionViewHistoryDialog(SIPExtension sipExtension, Theme telerikTheme)
        {
            // A fresh view model is built on every call, so no state carries over between openings
            // of the history dialog.
            var dialog = new SIPExtensionViewHistoryListViewModel(sipExtensionService, windowManager);

            return await dialog.Show(sipExtension, telerikTheme);
        }

        public DialogResult<List<SIPExtension>> ShowSIPExtensionGroupUpdateDialog(List<SIPExtension> sipExtensions, List<KeyValuePair<int?, string>> sipExtensionStates, List<Company> companies, int companyId, int wlOperator, Theme telerikTheme)
        {
            var dialog = new SIPExtensionGroupUpdateViewModel(sipExtensionService, windowManager);
            
            // All arguments are passed on unchanged. The result is typed to carry a list of
            // extensions back to the caller.
            return dialog.Show(sipExtensions, sipExtensionStates, companies, companyId,wlOperator, telerikTheme);
        }
        public DialogResult<SIPExtension> ShowSIPExtensionDetailDialog(SIPExtension value, List<KeyValuePair<int?, string>> sipExtensionStates, List<Company> companies, List<KeyValuePair<int?, string>> employees, List<KeyValuePair<int?, string>> mobiles, List<KeyValuePair<string, string>> phoneTypes, Theme telerikTheme, string titel)
        {
            // The detail view model gets no service. It receives the event aggregator and token
            // manager, which no other method of this class uses.
            var dialog = new SIPExtensionDetailViewModel(eventAggregator,windowManager, tokenManager);

            return dialog.Show(value, sipExtensionStates, companies, employees, mobiles, phoneTypes, telerikTheme, titel);
        }
    }
}
