/*
 * Opens the set-variable edit and history dialogs, building a fresh view model for each call from
 * dependencies received at construction. The edit path awaits the details view model's ShowAsync
 * and hands its result back to the caller. The history path starts the history view model with a
 * company id and variable id and returns without a result. The injected services are set once in
 * the constructor and shared by every dialog the handler creates.
 */
using AutoMapper;
using SetVariables.Interfaces;
using SetVariables.Presentations;
using SetVariables.ViewModels.Dialogs;
using System.Threading.Tasks;
using ApiClients.SetVariableServiceAPI;
using Caliburn.Micro;
using WPFDialogs.DialogResults;
using Telerik.Windows.Controls;
using Microsoft.Extensions.Configuration;
using Authentication;

namespace SetVariables
{
    /// <summary>
    /// This class handles the management and flow of the View and Viewmodel when they are shown as a Dialog/Window
    /// </summary>
    public class SetVariableDialogHandler : ISetVariableDialog
    {
        private readonly IMapper mapper;
        private readonly ISetVariableAPIClient client;
        private readonly IConfiguration configuration;
        private readonly IWindowManager windowManager;
        private readonly ITokenManager tokenManager;
        private readonly IEventAggregator eventAggregator;
        public SetVariableDialogHandler(IMapper mapper, ISetVariableAPIClient client, IConfiguration configuration, IEventAggregator eventAggregator, IWindowManager windowManager, ITokenManager tokenManager)
        {
            this.mapper = mapper;
            this.client = client;
            this.configuration = configuration;
            this.eventAggregator = eventAggregator;
            this.windowManager = windowManager;
            this.tokenManager = tokenManager;
        }
        /// <summary>
        /// A new details view model is built on each call, with only the window and token managers,
        /// so no state carries over between edits; title and theme pass through to ShowAsync
        /// unchanged.
        /// </summary>
        public async Task<WPFDialogs.DialogResults.DialogResult<SetVariableModel>> ShowEditSetVariable(SetVariableModel setVariableModel, string title, Theme theme)
        {
            var dialog = new SetVariableDetailsViewModel(windowManager, tokenManager);
            var result = await dialog.ShowAsync(setVariableModel, title, theme);
            return result;
        }

        /// <summary>
        /// The caller gets nothing back; the history view model alone receives the mapper, API
        /// client, configuration and event aggregator.
        /// </summary>
        public void ShowSetVariableHistory(int companyId, int setVariableId, string title)
        {
            var dialog = new SetVariableHistoryViewModel(mapper:mapper, windowManager:windowManager, client:client, configuration:configuration, eventAggregator:eventAggregator);
            dialog.Show(companyId: companyId, setVariableId: setVariableId, title: title);
        }
    }
}
