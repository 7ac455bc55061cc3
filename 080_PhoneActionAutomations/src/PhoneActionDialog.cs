/*
 * Opens the history dialog for one phone automation. The class keeps the window manager, dialog
 * handler, history service, configuration and event aggregator it is given. On each request it
 * passes them to a new PhoneAutomationHistoryViewModel and awaits that view model's Show result.
 */
using Caliburn.Micro;
using Microsoft.Extensions.Configuration;
using PhoneActionAutomations.Interfaces;
using PhoneActionAutomations.Interfaces.Services;
using PhoneActionAutomations.Presentations;
using PhoneActionAutomations.ViewModels.Dialogs;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;

namespace PhoneActionAutomations
{
    public class PhoneActionDialog : IPhoneActionDialog
    {
        private readonly IWindowManager windowManager;
        private readonly IDialogHandler dialogHandler;
        private readonly IPhoneAutomationHistoryService phoneAutomationHistoryService;
        private readonly IConfiguration configuration;
        private readonly IEventAggregator eventAggregator;
        /// <summary>
        /// The dependencies are stored as given, with no null checks, and are only used later when
        /// a history dialog is built.
        /// </summary>
        public PhoneActionDialog(IWindowManager windowManager, IDialogHandler dialogHandler, IPhoneAutomationHistoryService phoneAutomationHistoryService, IConfiguration configuration, IEventAggregator eventAggregator)
        {
            this.windowManager = windowManager;
            this.dialogHandler = dialogHandler;
            this.phoneAutomationHistoryService = phoneAutomationHistoryService;
            this.configuration = configuration;
            this.eventAggregator = eventAggregator;
        }

        /// <summary>
        /// A new view model is built on every call, so nothing carries over between two history
        /// dialogs; a null title is passed on unchanged.
        /// </summary>
        public async Task<DialogResult> ShowPhoneAutomationHistory(PhoneAutomation phoneAutomation, Theme telerikTheme, string title = null)
        {
            PhoneAutomationHistoryViewModel dialog = new PhoneAutomationHistoryViewModel(configuration, eventAggregator, windowManager, phoneAutomationHistoryService, dialogHandler);
            return await dialog.Show(phoneAutomation, telerikTheme, title);
        }
    }
}
