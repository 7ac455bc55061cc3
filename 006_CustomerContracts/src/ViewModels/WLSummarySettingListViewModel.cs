/*
 * A list view model that loads summary settings and product groups for the current operator, lets
 * the user add and edit entries through a dialog, and writes pending changes back through the
 * settings service. Aggregator events drive the flow: a refresh event reloads, a new event opens
 * the edit dialog for a fresh entry, and a save event sends added, modified and deleted entries
 * one request at a time. Settings and ProductGroups are shared state, and product group names are
 * copied onto settings from ProductGroups, so groups must be loaded before settings for names to
 * appear. UpdatingData is raised while loading or saving.
 */
using ApiClients.OrderAPI;
using Butterfly.Contracts.DTOs;
using Caliburn.Micro;
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Layout;
using CustomerContracts.Model;
using CustomerContracts.Services;
using Events;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Translations;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using WpfControls;
using CommonDTO.Extensions;
using ProductGroupDTO = Butterfly.Contracts.DTOs.ProductGroupDTO;
using DialogResult = System.Windows.Forms.DialogResult;

namespace CustomerContracts.ViewModels
{
    public class WLSummarySettingListViewModel : CommonListViewModel
    {
        private readonly IWLSummarySettingsService service;
        private readonly IEventAggregator eventAggregator;
        private readonly IProductGroupClient productGroupClient;
        private readonly IConfiguration configuration;
        private readonly IContractDialog contractDialog;
        private readonly IDialogHandler dialogHandler;
        /// <summary>
        /// Each entry carries an ObjectState, which SaveSettings reads to decide whether to create,
        /// update or delete it.
        /// </summary>
        private ObservableCollection<WLSummarySetting> settings = new ObservableCollection<WLSummarySetting>();
        private ObservableCollection<ProductGroupDTO> productGroups = new ObservableCollection<ProductGroupDTO>();
        private List<WLSummarySetting> selectedSettings = new List<WLSummarySetting>();
        private WLSummarySetting selectedSetting;
        private bool updatingData;

        public WLSummarySettingListViewModel(
            IWLSummarySettingsService service, 
            IEventAggregator eventAggregator,
            IProductGroupClient productGroupClient,
            IConfiguration configuration,
            IContractDialog contractDialog,
            IDialogHandler dialogHandler) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.eventAggregator = eventAggregator;
            this.productGroupClient = productGroupClient;
            this.configuration = configuration;
            this.contractDialog = contractDialog;
            this.dialogHandler = dialogHandler;
            // Subscribing lets the Handle methods below receive the events published on the
            // aggregator.
            this.eventAggregator.Subscribe(this);
        }

        public ObservableCollection<WLSummarySetting> Settings
        {
            get { return settings; }
            // The check is by reference, so assigning the same collection again does not refresh
            // product group names.
            set
            {
                if (settings == value) return;
                settings = value;
                // Names are filled in before the change notice, so the view sees complete rows
                // when it rebinds.
                SetProductGroupName();
                NotifyOfPropertyChange(() => Settings);
            }
        }

        public ObservableCollection<ProductGroupDTO> ProductGroups
        {
            get { return productGroups; }
            set
            {
                if (productGroups == value) return;
                productGroups = value;
                NotifyOfPropertyChange(() => ProductGroups);
            }
        }

        public List<WLSummarySetting> SelectedSettings
        {
            get { return selectedSettings; }
            set
            {
                if (selectedSettings == value) return;
                selectedSettings = value;
                NotifyOfPropertyChange(() => SelectedSettings);
            }
        }

        public WLSummarySetting SelectedSetting
        {
            get { return selectedSetting; }
            set
            {
                if (selectedSetting == value) return;
                selectedSetting = value;
                NotifyOfPropertyChange(() => SelectedSetting);
            }
        }

        public bool UpdatingData
        {
            get { return updatingData; }
            set
            {
                if (updatingData == value) return;
                updatingData = value;
                NotifyOfPropertyChange(() => UpdatingData);
            }
        }

        public override void SetRowCountText()
        {
            string text = $"Valgt: {SelectedSettings.Count()}{Environment.NewLine}I alt: {Settings.Count()}";
            RowCountText = text;
        }

        public async Task LoadSettings()
        {
            try
            {
                UpdatingData = true;
                // The grid empties at once, and if a call below throws, it stays empty while the
                // finally block still clears UpdatingData.
                Settings.Clear();

                ResponseDTO<List<ProductGroupDTO>> productGroupResponse = await productGroupClient.GetProductGroups(WloperatorId);
                // On a failed response ProductGroups keeps its previous contents.
                if (productGroupResponse.Success)
                {
                    ProductGroups = new ObservableCollection<ProductGroupDTO>(productGroupResponse.Data);
                }

                List<WLSummarySetting> settings = await service.GetSettings();
                // Settings is assigned after ProductGroups so that the setter can match each
                // setting to a group name.
                Settings = new ObservableCollection<WLSummarySetting>(settings);

                UpdatingData = false;
            }
            finally
            {
                UpdatingData = false;
            }
        }

        public async Task SaveSettings()
        {
            try
            {
                UpdatingData = true;

                // These queries are deferred and read Settings each time they are enumerated,
                // while all changes go to settingsList, a separate list, so the collection being
                // looped over is not modified.
                IEnumerable<WLSummarySetting> newSettings = Settings.Where(x => x.ObjectState == ObjectState.Added);
                IEnumerable<WLSummarySetting> updatedSettings = Settings.Where(x => x.ObjectState == ObjectState.Modified);
                IEnumerable<WLSummarySetting> removedSettings = Settings.Where(x => x.ObjectState == ObjectState.Deleted);

                // Worked example: with A added, B modified, C unchanged and D deleted, all
                // succeeding, [A,B,C,D] becomes [B,C,D,A'], then [C,D,A',B'], then [C,A',B'], so
                // saved rows move to the end.
                List<WLSummarySetting> settingsList = Settings.ToList();

                // Errors are keyed by the setting Id as text, which is how they are grouped when
                // shown.
                Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>();

                if (newSettings.Any())
                {
                    foreach (WLSummarySetting setting in newSettings)
                    {
                        ResponseDTO<WLSummarySetting> response = await service.CreateSetting(setting);

                        // A failed create leaves the original entry in settingsList, as this
                        // method does not change its state.
                        if (!response.Success)
                        {
                            // Keyed by Id, and every new entry starts with Id 0, so errors for
                            // entries sharing an Id are collected under the same key.
                            string key = setting.Id.ToString();
                            List<Error> settingErrors = response.Errors.Select(x => new Error(x.ErrorCode.ToString(), x.Message)).ToList();
                            errors.AddErrors(key, settingErrors);
                        }
                        else
                        {
                            // The sent entry is replaced by the object the service returned.
                            settingsList.Remove(setting);
                            settingsList.Add(response.Data);
                        }
                    }
                }

                if (updatedSettings.Any())
                {
                    foreach (WLSummarySetting setting in updatedSettings)
                    {
                        ResponseDTO<WLSummarySetting> response = await service.UpdateSetting(setting);

                        if (!response.Success)
                        {
                            // Plain Add is used here, so each updated Id must not already be a
                            // key, because Dictionary.Add throws on a repeat key.
                            errors.Add(setting.Id.ToString(), response.Errors.Select(x => new Error(x.ErrorCode.ToString(), x.Message)).ToList());
                        }
                        else
                        {
                            settingsList.Remove(setting);
                            settingsList.Add(response.Data);
                        }
                    }
                }

                if (removedSettings.Any())
                {
                    foreach (WLSummarySetting setting in removedSettings)
                    {
                        // Deletion sends only the Id. On success the entry is dropped from the
                        // list, and on failure it is kept.
                        ResponseDTO response = await service.DeleteSetting(setting.Id);

                        if (!response.Success)
                        {
                            errors.Add(setting.Id.ToString(), response.Errors.Select(x => new Error(x.ErrorCode.ToString(), x.Message)).ToList());
                        }
                        else settingsList.Remove(setting);
                    }
                }

                // A failure does not stop the remaining requests, and all collected errors are
                // shown together once every request has been tried.
                if (errors.Any())
                {
                    dialogHandler.ShowErrors(errors, null);
                }

                // Replacing Settings runs the setter, which reapplies names and notifies the view.
                // If an exception occurs earlier, Settings is left as it was.
                Settings = new ObservableCollection<WLSummarySetting>(settingsList);
            }
            finally
            {
                UpdatingData = false;
            }
        }

        private void SetProductGroupName()
        {
            // Without groups or settings nothing is matched, and settings with no matching group
            // keep their current name.
            if (!ProductGroups.Any() || !Settings.Any()) return;

            foreach (WLSummarySetting setting in Settings)
            {
                ProductGroupDTO productGroup = ProductGroups.Where(x => x.Id == setting.ProductGroupId).FirstOrDefault();
                if (productGroup == null) continue;

                setting.ProductGroupName = productGroup.Name;
            }
        }

        /// <summary>
        /// The dialog result is not used, and names are reapplied afterwards so the row's name
        /// follows its ProductGroupId.
        /// </summary>
        public void RowDoubleClick(WLSummarySetting summarySetting)
        {
            string title = Translation.GetTranslation("Edit for Contract Summary") + $": {summarySetting.Id}";
            contractDialog.ShowEditWLSummary(ProductGroups, title, summarySetting);
            SetProductGroupName();
        }

        /// <summary>
        /// The handler is async void, so an exception from LoadSettings is not returned to the
        /// publisher but raised on the synchronization context.
        /// </summary>
        public override async void Handle(RefreshEvent message)
        {
            await LoadSettings();
        }

        public void Handle(NewEvent message)
        {
            // The entry defaults to the first loaded group's Id, or to the default value of the Id
            // type when no groups are loaded. Its Added state makes the next save create it.
            WLSummarySetting newSetting = new WLSummarySetting
            {
                Id = 0,
                WLOperatorId = WloperatorId,
                ProductGroupId = ProductGroups.Select(x => x.Id).FirstOrDefault(),
                ObjectState = ObjectState.Added
            };

            string title = Translation.GetTranslation("New WLSummary");
            DialogResult<WLSummarySetting> response = contractDialog.ShowEditWLSummary(ProductGroups, title, newSetting);

            // Only Cancel discards the entry, and any other dialog result adds it to the list.
            if (response.Response == DialogResult.Cancel) return;

            Settings.Add(newSetting);
            SetProductGroupName();
        }

        /// <summary>
        /// The save runs the same way as a refresh: nothing is returned to the publisher, and
        /// UpdatingData shows progress.
        /// </summary>
        public async void Handle(SaveEvent message)
        {
            await SaveSettings();
        }
    }
}
