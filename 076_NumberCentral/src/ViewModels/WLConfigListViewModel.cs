/*
 * Keeps the list of white-label configurations, their operators and each operator's companies in
 * step with the service. LoadData first fetches the configurations, then the operators, then the
 * companies of each operator into a dictionary keyed by operator id. It then fills in the display
 * names of each configuration and marks it Unchanged. The detail dialogs used by new and edit
 * leave rows in a changed ObjectState. SaveData sends only those rows, one call per row, and swaps
 * each successful row for the server's copy. The combo box handlers read the same company
 * dictionary, so LoadData has to run before them.
 */
using Caliburn.Micro;
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Controls;
using WpfControls;
using WpfControls.Layout;
using Events;
using NumberCentral.Interfaces;
using NumberCentral.Presentations;
using Microsoft.Extensions.Configuration;
using WPFDialogs.Interfaces;
using CommonDTO;
using System.Windows.Forms;
using NumberCentral.Dialogs;
using NumberCentral.Dialogs.DialogResults;
using ApiClients.CompanyServiceAPI;
using CompanyService.Contracts.DTOs;
using Telerik.Windows.Controls;
using System.Windows;
using ApiClients.WhitelabelAPI;
using ErpService.Contracts.DTO;
using Translations;
using CommonDTO.Extensions;

namespace NumberCentral.ViewModels
{
    public class WLConfigListViewModel : CommonListViewModel
    {
        private readonly IWLConfigService service;
        private readonly IDialogHandler dialogHandler;
        private readonly INumberCentralDialog numberCentralDialog;
        private readonly ICompanyClient companyClient;
        private readonly IWLClient wlClient;

        private ObservableCollection<WLConfig> wlConfigs = new ObservableCollection<WLConfig>();
        private List<WLConfig> selectedWLConfigs = new List<WLConfig>();
        private WLConfig selectedWLConfig;
        /// <summary>
        /// Maps an operator ID to that operator's companies. LoadCompanies writes an entry for
        /// every loaded operator, with an empty list when the request fails.
        /// </summary>
        private Dictionary<int, List<CompanySimpleDTO>> allCompanies = new Dictionary<int, List<CompanySimpleDTO>>();
        /// <summary>
        /// Holds the companies of the selected configuration's operator only. WLConfigChanged
        /// refreshes it.
        /// </summary>
        private List<CompanySimpleDTO> companies = new List<CompanySimpleDTO>();
        private List<WLOperatorDTO> wlOperators = new List<WLOperatorDTO>();

        public WLConfigListViewModel(IConfiguration configuration, IEventAggregator eventAggregator, IWLConfigService service, IDialogHandler dialogHandler, INumberCentralDialog numberCentralDialog, ICompanyClient companyClient, IWLClient wlClient)
            : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.numberCentralDialog = numberCentralDialog;
            this.companyClient = companyClient;
            this.wlClient = wlClient;
        }

        public ObservableCollection<WLConfig> WLConfigs
        {
            get { return wlConfigs; }
            set
            {
                if (wlConfigs == value)
                    return;

                wlConfigs = value;
                // The row count text is only refreshed when the whole collection is replaced.
                // Adding or removing items in place does not pass through this setter.
                SetRowCountText();
                NotifyOfPropertyChange(() => WLConfigs);
            }
        }

        public List<WLConfig> SelectedWLConfigs
        {
            get { return selectedWLConfigs; }
            set
            {
                if (selectedWLConfigs == value)
                    return;

                selectedWLConfigs = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedWLConfigs);
            }
        }

        public WLConfig SelectedWLConfig
        {
            get { return selectedWLConfig; }
            set
            {
                if (selectedWLConfig == value)
                    return;

                selectedWLConfig = value;
                // The event carries this view model's type, so listeners can tell which list
                // raised it. It is published before the property notification.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedWLConfig);
            }
        }
        public Dictionary<int, List<CompanySimpleDTO>> AllCompanies
        {
            get { return allCompanies; }
            set
            {
                if (allCompanies == value)
                    return;

                allCompanies = value;
                NotifyOfPropertyChange(() => AllCompanies);
            }
        }

        public List<CompanySimpleDTO> Companies
        {
            get { return companies; }
            set
            {
                if (companies == value)
                    return;
                companies = value;
                NotifyOfPropertyChange(() => Companies);
            }
        }

        public List<WLOperatorDTO> WLOperators
        {
            get { return wlOperators; }
            set
            {
                if (wlOperators == value)
                    return;
                wlOperators = value;
                NotifyOfPropertyChange(() => WLOperators);
            }
        }
        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                var response = await service.GetWLConfigs();
                if (!response.Success)
                {
                    // On failure the existing rows stay as they were. The finally block still
                    // clears the busy indicator.
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load WL Configs"), response.Errors);
                    return;
                }
                // Operators must be loaded before companies because LoadCompanies loops over
                // WLOperators. Both must be loaded before mapping, which reads names from each.
                WLOperators = await this.wlClient.GetWhitelabels();
                await LoadCompanies();
                // Names are resolved and states reset on the response items in place. They are
                // then wrapped in one new collection, so the setter runs once.
                response.Data.ForEach(wlConfig =>
                {
                    MapWLConfig(wlConfig, ObjectState.Unchanged);
                });
                WLConfigs = new ObservableCollection<WLConfig>(response.Data);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public override async Task<bool> SaveData()
        {
            try
            {
                // Only rows with a pending change are sent. With none, it returns true without
                // showing the busy indicator.
                var changedRows = WLConfigs
                    .Where(x => x.ObjectState != ObjectState.Unchanged)
                    .ToList();

                if (changedRows.Count == 0)
                {
                    return true;
                }

                ShowBusyIndicator = true;
                var errors = new Dictionary<string, List<ErrorDTO>>();

                // Rows are sent one at a time in collection order. A failed row does not stop the
                // later rows.
                foreach (var row in changedRows)
                {
                    // A missing company becomes 0, and so does a positive id that is not in the
                    // operator's list. For example, if operator 3 has companies 10 and 11, a row
                    // with company 12 is sent as 0. The lookup uses the indexer, so the row's
                    // operator id must be a key in allCompanies.
                    if (!row.SmartwatchNumbersCompany.HasValue)
                        row.SmartwatchNumbersCompany = 0;

                    if (row.SmartwatchNumbersCompany.Value > 0
                    && !allCompanies[row.WLOperatorId].Any(x => x.Id == row.SmartwatchNumbersCompany.Value))
                        row.SmartwatchNumbersCompany = 0;

                    ResponseDTO<WLConfig> response;
                    if (row.ObjectState == ObjectState.Added)
                    {
                        response = await this.service.CreateWLConfig(row);
                    }
                    else if (row.ObjectState == ObjectState.Deleted)
                    {
                        var deleted = await service.DeleteWLConfig(row.WLOperatorId);
                        // Delete takes only the operator id. Its result is turned into a
                        // ResponseDTO<WLConfig> with no Data, so a deleted row is removed below
                        // and not added back.
                        response = deleted.Success ? new() { Success = true } : new(deleted.Errors);
                    }
                    else
                    {
                        response = await service.UpdateWLConfig(row);
                    }
                    if (!response.Success)
                    {
                        // The key is the operator id as text, so the errors of failing rows with
                        // the same WLOperatorId are combined.
                        var errorKey = $"{row.WLOperatorId}";
                        errors.AddErrors(errorKey, response.Errors);
                    }
                    else
                    {
                        // The loop runs over changedRows, a separate list, so removing and adding
                        // rows here does not disturb the iteration. The server's copy is appended
                        // at the end, so a saved row's position changes.
                        WLConfigs.Remove(row);
                        if (response.Data != null)
                        {
                            MapWLConfig(response.Data, ObjectState.Unchanged);
                            WLConfigs.Add(response.Data);
                        }
                    }
                }
                // Failed rows keep their ObjectState and stay in the list. A later SaveData sends
                // them again.
                if (errors.Count > 0)
                {
                    this.dialogHandler.ShowErrors(errors);
                    return false;
                }
                else
                {
                    return true;
                }
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
        public override void HandleNewEvent()
        {
            // The Added state marks the row for CreateWLConfig in SaveData. The row joins the list
            // only when the dialog returns OK.
            var newWLConfig = new WLConfig { ObjectState = ObjectState.Added };
            var dialogResult = this.numberCentralDialog.ShowWLConfigDetail(newWLConfig, this.TelerikTheme, Translation.GetTranslation("New WL Config"), this.allCompanies, this.WLOperators);
            if (dialogResult == null || dialogResult.Response != DialogResult.OK)
                return;
            // No state is passed, so Added is kept while the names are filled in.
            MapWLConfig(dialogResult.Data);
            WLConfigs.Add(dialogResult.Data);
        }
        public void OpenWLConfig(WLConfig value)
        {
            // The dialog edits value directly. The snapshot and the saved ObjectState let a cancel
            // restore the row to how it was before.
            var cclone = new WLConfig();
            var originalObjectState = value.ObjectState;
            ObjectManipulator.CopyProperties(value, cclone);
            string title = $"{Translation.GetTranslation("Edit WL Config")}: {value.WLOperatorId}";
            var dialogResult = this.numberCentralDialog.ShowWLConfigDetail(value, this.TelerikTheme, title, this.allCompanies, this.WLOperators);
            if (dialogResult == null || dialogResult.Response != DialogResult.OK)
            {
                // Both the properties and the original ObjectState are put back, so a cancelled
                // edit leaves an Unchanged row out of the next save.
                ObjectManipulator.CopyProperties(cclone, value);
                value.ObjectState = originalObjectState;
            }
            else
                MapWLConfig(dialogResult.Data);
        }

        /// <summary>
        /// Companies is cleared before the await, so the old operator's list is not shown during
        /// the request. If the request fails, the list stays empty.
        /// </summary>
        public async void WLConfigChanged()
        {
            if (this.SelectedWLConfig == null)
                return;
            this.Companies = new();
            var response = await this.companyClient.GetCompanies(this.SelectedWLConfig.WLOperatorId, true);
            if (!response.Success)
            {
                return;
            }
            this.Companies = response.Data;
        }

        private async Task LoadCompanies()
        {
            foreach (var wlOperator in WLOperators)
            {
                // There is one request per operator, run one after another. On a reload, each
                // loaded operator's entry is overwritten.
                var response = await this.companyClient.GetCompanies(wlOperator.ID, true);
                if (!response.Success)
                {
                    // Storing an empty list instead of skipping the operator keeps a key for it.
                    // TryGetValue and the indexer lookups elsewhere then find the operator with no
                    // companies.
                    allCompanies[wlOperator.ID] = new List<CompanySimpleDTO>();
                    continue;
                }
                allCompanies[wlOperator.ID] = response.Data;
            }
        }

        internal void SmartwatchCompanyOpended(object sender, EventArgs e)
        {
            if (sender is not RadComboBox combobox)
                return;

            // With nothing selected, the list of operator id 1 is used. An id with no entry gives
            // an empty list.
            int operatorId = SelectedWLConfig?.WLOperatorId ?? 1;
            if (allCompanies.TryGetValue(operatorId, out var companies))
            {
                combobox.ItemsSource = companies;
            }
            else
            {
                combobox.ItemsSource = new List<CompanySimpleDTO>();
            }
        }
        internal void SmartwatchCompanyChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectedWLConfig == null)
                return;

            // This is an indexer lookup, so the selected operator must be a key in allCompanies.
            // The name becomes null when no company has the id, for example 0.
            SelectedWLConfig.SmartwatchNumbersCompanyName = allCompanies[SelectedWLConfig.WLOperatorId]
                .Where(x => x.Id == SelectedWLConfig.SmartwatchNumbersCompany)
                .FirstOrDefault()?.Name;
        }
        internal void WLOperatorChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectedWLConfig == null)
                return;

            // The name becomes null when the chosen id is not among the loaded operators.
            SelectedWLConfig.WLOperatorName = WLOperators
                .Where(x => x.ID == SelectedWLConfig.WLOperatorId)
                .FirstOrDefault()?.Name;
        }

        /// <summary>
        /// Both names come only from the cached WLOperators and allCompanies, with no service
        /// calls. The state is written only when one is passed, so callers pass null to keep Added
        /// or Modified.
        /// </summary>
        private void MapWLConfig(WLConfig config, ObjectState? mapObjectState = null)
        {
            config.WLOperatorName = WLOperators
                .Where(x => x.ID == config.WLOperatorId)
                .FirstOrDefault()?.Name;

            if (allCompanies.TryGetValue(config.WLOperatorId, out var companiesList))
            {
                config.SmartwatchNumbersCompanyName = companiesList
                    .Where(x => x.Id == config.SmartwatchNumbersCompany)
                    .FirstOrDefault()?.Name;
            }
            else
            {
                config.SmartwatchNumbersCompanyName = null;
            }
            if (mapObjectState.HasValue)
            {
                config.ObjectState = mapObjectState.Value;
            }
        }
    }
}
