/*
 * Shows, edits and saves the config values of one website config for the current operator.
 * LoadData fetches the website config list once, reads the config id from the "WebsiteId" filter,
 * and loads that config's values into ConfigValues. Edit dialogs change rows in place and mark
 * them through ObjectState. SaveData then sends each marked row to create, delete or update and
 * swaps each successful row for the server's copy. DuplicateRows copies the selected rows to an
 * operator picked in a dialog. ShowBusyIndicator doubles as the flag that blocks a save while
 * other work runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Forms;
using Caliburn.Micro;
using CommonDTO;
using Events;
using Microsoft.Extensions.Configuration;
using WhitelabelService.Contracts.DTOs;
using WhitelabelService.Contracts.Enums;
using WhitelabelsWPF.Interfaces;
using WhitelabelsWPF.Interfaces.Repositories;
using WhitelabelsWPF.Interfaces.Services;
using WhitelabelsWPF.Presentations;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using WpfControls;
using WpfControls.Layout;
using CommonDTO.Extensions;
using Error = WPFDialogs.Presentation.Error;
using DialogResult = System.Windows.Forms.DialogResult;

namespace WhitelabelsWPF.ViewModels
{
    /// <summary>
    /// Filters, WloperatorId, TelerikTheme, ShowBusyIndicator and the timing members are not
    /// declared here, so they come from CommonListViewModel; WloperatorId scopes every service call
    /// below.
    /// </summary>
    public class WLWebsiteConfigValueListViewModel : CommonListViewModel
    {
        #region Constructor

        /// <summary>
        /// The configuration and event aggregator go to the base class; the rest are kept for the
        /// load, save, edit and duplicate paths.
        /// </summary>
        public WLWebsiteConfigValueListViewModel(IConfiguration configuration, IEventAggregator eventAggregator,
                                                 IWLWebsiteConfigValueService configValueService,
                                                 IDialogHandler dialogHandler,
                                                 IWLWebsiteConfigService configService,
                                                 IWhtelabelDialogHandler whtelabelDialogHandler,
                                                 IWLOperatorRepository operatorRepository) : base(configuration, eventAggregator)
        {
            this.configValueService = configValueService;
            this.dialogHandler = dialogHandler;
            this.configService = configService;
            this.whtelabelDialogHandler = whtelabelDialogHandler;
            this.operatorRepository = operatorRepository;
        }

        #endregion Constructor

        #region Properties

        public ObservableCollection<WLWebsiteConfigValue> ConfigValues {
            get => configValues;
            set {
                if (configValues == value)
                    return;
                configValues = value;
                NotifyOfPropertyChange(() => ConfigValues);
            }
        }

        public List<WLWebsiteConfigValue> SelectedConfigValues {
            get => selectedConfigValues;
            set {
                if (value == selectedConfigValues)
                    return;
                selectedConfigValues = value;
                NotifyOfPropertyChange(() => SelectedConfigValues);
            }
        }

        /// <summary>
        /// Only a real change of reference publishes a SelectionChangedEvent, tagged with this view
        /// model's runtime type, before the property change is raised; setting the same row again
        /// does nothing.
        /// </summary>
        public WLWebsiteConfigValue SelectedConfigValue {
            get => selectedConfigValue;
            set {
                if (value == selectedConfigValue)
                    return;
                selectedConfigValue = value;
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedConfigValue);
            }
        }

        public List<WLWebsiteConfigSimpleDTO> WLConfigs {
            get => wlConfigs;
            set {
                if (wlConfigs == value)
                    return;
                wlConfigs = value;
                NotifyOfPropertyChange(() => WLConfigs);
            }
        }
        /// <summary>
        /// Zero means no website config is chosen, and LoadData then skips fetching values;
        /// UpdateFilters sets it from the "WebsiteId" filter.
        /// </summary>
        public int SelectedWLWebsiteConfigId {
            get => selectedWLWebsiteConfigId;
            set {
                if (value == selectedWLWebsiteConfigId)
                    return;
                selectedWLWebsiteConfigId = value;
                NotifyOfPropertyChange(() => SelectedWLWebsiteConfigId);
            }
        }

        public List<WLOperatorSimpleDTO> WLOperators {
            get => wlOperators;
            set {
                if (wlOperators == value)
                    return;
                wlOperators = value;
                NotifyOfPropertyChange(() => WLOperators);
            }
        }

        #endregion

        #region Implemetation

        /// <summary>
        /// The try/finally runs on every exit, including the early returns on errors, so the busy
        /// flag is cleared, the load time is shown and IsFirstLoad is reset.
        /// </summary>
        public override async Task LoadData() {
            try {
                ShowBusyIndicator = true;
                StartTime = Environment.TickCount;
                
                UpdateFilters();

                // WLConfigs is fetched only while it is empty, so later reloads reuse the first
                // list. It must be filled before MapColumns, which looks up subdomains in it.
                if (!wlConfigs.Any()) {
                    var wlConfigResponse = await configService.GetWLWebsiteConfigSimples(WloperatorId);
                    if (!wlConfigResponse.Success) {
                        // Only the first returned error is shown, with its numeric code printed as
                        // the ErrorCode enum name.
                        var error = new Error(((ErrorCode)wlConfigResponse.Errors.First().ErrorCode).ToString(),
                                              wlConfigResponse.Errors.First().Message);

                        dialogHandler.ShowErrors("Load Data", error);
                        return;
                    }

                    WLConfigs = wlConfigResponse.Data;
                }

                // If the filter yields 0, ConfigValues keeps whatever it held before.
                if (SelectedWLWebsiteConfigId > 0) {
                    var response = await configValueService.GetWLWebsiteConfigValues(WloperatorId, SelectedWLWebsiteConfigId);

                    if (!response.Success) {
                        var error = new Error(((ErrorCode)response.Errors.First().ErrorCode).ToString(), response.Errors.First().Message);
                        dialogHandler.ShowErrors("Load Data", error);
                        return;
                    }

                    // Replacing the whole collection drops any unsaved edits in the grid.
                    ConfigValues = new ObservableCollection<WLWebsiteConfigValue>(response.Data);
                    MapColumns();
                }

            } finally {
                ShowBusyIndicator = false;
                EndTime = Environment.TickCount;
                ShowLoadedTime();
                IsFirstLoad = false;
            }
        }

        public override async Task<bool> SaveData() {
            // Returns false without saving while a load or another save is running.
            if (ShowBusyIndicator)
                return false;

            // Only rows the user has touched are sent. Loaded rows are marked Unchanged in
            // MapColumns, so an unchanged grid saves nothing and returns false.
            var changes = ConfigValues.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
            if (!changes.Any())
                return false;

            try {
                ShowBusyIndicator = true;

                var errors = new Dictionary<string, List<Error>>();

                // Changes are sent one at a time, in grid order, and a failed row does not stop
                // the rows after it.
                foreach (var configValue in changes) {

                    ResponseDTO<WLWebsiteConfigValue> response;
                    if (configValue.ObjectState == ObjectState.Added)
                        response = await configValueService.CreateWLWebsiteConfigValue(WloperatorId, configValue);
                    else if (configValue.ObjectState == ObjectState.Deleted) {
                        // A delete call returns no entity, so its outcome is wrapped into a typed
                        // response. The success and failure handling below can then treat all
                        // three operations the same way.
                        var deleteResponse = await configValueService.DeleteWLWebsiteConfigValue(WloperatorId, configValue.WLWebsiteConfigId, configValue.Id);
                        if (!deleteResponse.Success) {
                            response = new ResponseDTO<WLWebsiteConfigValue>(deleteResponse.Errors);
                        } else {
                            // A successful delete wraps the local row, so response.Success is true
                            // and the row is removed below.
                            response = new ResponseDTO<WLWebsiteConfigValue>(configValue);
                        }
                    } else
                        response = await configValueService.UpdateWLWebsiteConfigValue(WloperatorId, configValue);

                    if (!response.Success) {
                        // Errors are grouped under the row's Name, so the error dialog lists them
                        // per row.
                        var errorKey = configValue.Name;
                        var rowErrors = response.Errors.Select(x => new Error(((ErrorCode)x.ErrorCode).ToString(), x.Message)).ToList();
                        errors.AddErrors(errorKey, rowErrors);
                    }
                    else {
                        // The local row is always removed on success. A deleted row stays gone,
                        // while a created or updated row is replaced by the returned copy at the
                        // end of the collection.
                        ConfigValues.Remove(configValue);
                        if (configValue.ObjectState != ObjectState.Deleted) {
                            response.Data.WLWebsiteConfigName = WLConfigs.Where(x => x.Id == response.Data.WLWebsiteConfigId).FirstOrDefault()?.Subdomain;
                            // The replacement row is marked Unchanged so later saves skip it until
                            // it is edited again.
                            response.Data.ObjectState = ObjectState.Unchanged;
                            ConfigValues.Add(response.Data);
                        }
                    }
                }

                // Failed rows keep their ObjectState and stay in the grid, so the next save
                // retries them. True comes back only when every change succeeded.
                if (errors.Any()) {
                    dialogHandler.ShowErrors(errors);
                    return false;
                }

                return true;
            } finally {
                ShowBusyIndicator = false;
            }
        }
        /// <summary>
        /// Only the "WebsiteId" key is read, and its first value sets the config id. For example,
        /// ["12"] gives 12, while an empty list or ["abc"] gives 0. Other filter keys are ignored.
        /// </summary>
        private void UpdateFilters() {
            foreach (var filter in Filters) {
                if (filter.Key == "WebsiteId") {
                    if (filter.Value.Any() && int.TryParse(filter.Value.First(), out var id))
                        SelectedWLWebsiteConfigId = id;
                    else
                        SelectedWLWebsiteConfigId = 0;
                }
            }
        }

        /// <summary>
        /// Fills each row's display name by matching its WLWebsiteConfigId to a WLConfigs entry;
        /// with no match the name becomes null.
        /// </summary>
        private void MapColumns()
        {
            foreach (var value in this.ConfigValues)
            {
                value.WLWebsiteConfigName = this.WLConfigs.Where(x => x.Id == value.WLWebsiteConfigId).FirstOrDefault()?.Subdomain;
                // Freshly loaded values start Unchanged so SaveData ignores them.
                value.ObjectState = ObjectState.Unchanged;
            }
        }

        /// <summary>
        /// When the config chooser changes, the selected row's display name is looked up again in
        /// WLConfigs from its current WLWebsiteConfigId.
        /// </summary>
        public void WLConfigSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.SelectedConfigValue.WLWebsiteConfigName = this.WLConfigs.Where(x => x.Id == this.SelectedConfigValue.WLWebsiteConfigId).FirstOrDefault().Subdomain;
        }

        #endregion

        #region EventHandlers
        /// <summary>
        /// The dialog edits the row in place, so a property copy and the ObjectState are saved
        /// first. The row can then be put back if the edit is not confirmed.
        /// </summary>
        public void RowDoubleClick(WLWebsiteConfigValue configValue)
		{
            var ws = new WLWebsiteConfigValue();
            var state = configValue.ObjectState;
            ObjectManipulator.CopyProperties(configValue, ws);

            var dialogResponse = whtelabelDialogHandler.ShowEdit(configValue, WLConfigs, $"Edit: {configValue.Id}", TelerikTheme);

            // On OK the edits already made on the row are kept as they are.
            if (dialogResponse != null && dialogResponse.Response == DialogResult.OK)
            {

            }
            else
            {
                // On cancel or no response, the saved copy is written back and the state is
                // restored from the value saved before the dialog opened.
                ObjectManipulator.CopyProperties(ws, configValue);
                configValue.ObjectState = state;
            }
        }
        /// <summary>
        /// A new row starts as Added, set to the current website config and its subdomain. It is
        /// added to the grid unless the dialog returns null or Cancel, and it reaches the server on
        /// the next SaveData.
        /// </summary>
        public override void HandleNewEvent()
        {
            var ws = new WLWebsiteConfigValue();
            ws.ObjectState = ObjectState.Added;
            ws.WLWebsiteConfigId = SelectedWLWebsiteConfigId;
            ws.WLWebsiteConfigName = WLConfigs.Where(x => x.Id == SelectedWLWebsiteConfigId).FirstOrDefault()?.Subdomain;

            var dialogResponse = whtelabelDialogHandler.ShowEdit(ws, WLConfigs, "New Config Value", TelerikTheme);

            if (dialogResponse == null || dialogResponse.Response == DialogResult.Cancel)
                return;

            ConfigValues.Add(ws);
        }

        /// <summary>
        /// Operators are fetched only once, while WLOperators is empty. The dialog's result pairs a
        /// target operator id (Key) with the rows to create (Value).
        /// </summary>
        public async void DuplicateRows() {
            if (!SelectedConfigValues.Any())
                return;

            if (!this.WLOperators.Any()) {
                var response = await operatorRepository.GetWlOperators();
                if (!response.Success) {
                    dialogHandler.ShowErrors("Load Whitelabels", response.Errors);
                    return;
                }

                WLOperators = response.Data;
            }

            var dialogResponse = whtelabelDialogHandler.ShowDuplicateValues(WLOperators, WLConfigs, SelectedConfigValues, WloperatorId, SelectedWLWebsiteConfigId, "Duplicate Values", TelerikTheme);
            if (dialogResponse == null || dialogResponse.Response != DialogResult.OK)
                return;

            try {
                ShowBusyIndicator = true;
                var errors = new Dictionary<string, List<ErrorDTO>>();

                // Each row is created under the target operator, not the current one, and failures
                // are collected instead of stopping the loop.
                foreach (var wlValue in dialogResponse.Data.Value) {
                    var response = await configValueService.CreateWLWebsiteConfigValue(dialogResponse.Data.Key, wlValue);
                    if (!response.Success) {
                        var errorKey = wlValue.Name;
                        errors.AddErrors(errorKey, response.Errors);
                    }
                }

                if (errors.Any()) {
                    dialogHandler.ShowErrors(errors);
                }

            } finally {
                ShowBusyIndicator = false;
            }

            // The list is reloaded only when the target is the current operator, since only then
            // do the new rows belong in this grid. It reloads even if some creates failed.
            if (dialogResponse.Data.Key == WloperatorId) {
                await LoadData();
            }
        }
                
        #endregion

        #region Fields
        private readonly IWLWebsiteConfigValueService configValueService;
        private readonly IDialogHandler dialogHandler;
        private readonly IWLWebsiteConfigService configService;
        private readonly IWhtelabelDialogHandler whtelabelDialogHandler;
        private readonly IWLOperatorRepository operatorRepository;
        /// <summary>
        /// The collections start empty instead of null, so the first Any() checks in LoadData,
        /// SaveData and DuplicateRows work before any data has loaded.
        /// </summary>
        private ObservableCollection<WLWebsiteConfigValue> configValues = new ObservableCollection<WLWebsiteConfigValue>();
        private List<WLWebsiteConfigValue> selectedConfigValues = new List<WLWebsiteConfigValue>();
        private WLWebsiteConfigValue selectedConfigValue;
        private List<WLWebsiteConfigSimpleDTO> wlConfigs = new List<WLWebsiteConfigSimpleDTO>();
        private int selectedWLWebsiteConfigId;
        private List<WLOperatorSimpleDTO> wlOperators = new List<WLOperatorSimpleDTO>();
        #endregion Fields
    }
}
