/*
 * Backs an editable list of offer type configurations for the current operator. LoadData fetches
 * the configs and then the offer types. It keeps the types in OfferTypes as the lookup that fills
 * each config's OfferTypeName, and later edits repeat this lookup wherever OfferTypeId may have
 * changed. SaveData deletes rows marked Deleted by operator and type id, sends every other changed
 * row to a single create-or-update call, and swaps each success for the server's copy. New and
 * edited rows go through a detail dialog that receives OfferTypes as its choices.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using CommonDTO;
using Events;
using Microsoft.Extensions.Configuration;
using OfferSystem.Interfaces;
using OfferSystem.Interfaces.Services;
using OfferSystem.Presentations;
using Translations;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Layout;
using Caliburn.Micro;
using static WpfControls.CommonListViewModel;
using CommonDTO.Extensions;

namespace OfferSystem.ViewModels
{
    public class OfferTypeConfigListViewModel : CommonListViewModel
    {
        private readonly IOfferTypeConfigService service;
        private readonly IDialogHandler dialogHandler;
        private readonly IOfferDialogs offerDialogs;
        /// <summary>
        /// Source of OfferTypes, the list used to turn an OfferTypeId into a name.
        /// </summary>
        private readonly IOfferTypeService offerTypeService;

        private ObservableCollection<OfferTypeConfig> offerTypeConfigs = new ObservableCollection<OfferTypeConfig>();
        private OfferTypeConfig selectedOfferTypeConfig;
        private List<OfferTypeConfig> selectedOfferTypeConfigs = new List<OfferTypeConfig>();
        /// <summary>
        /// The lookup for OfferTypeName and the choice list passed to both detail dialogs. Only
        /// LoadData fills it, so before LoadData runs every name lookup yields null.
        /// </summary>
        private List<OfferType> offerTypes = new  List<OfferType>();

        public OfferTypeConfigListViewModel(IConfiguration configuration,
            IEventAggregator eventAggregator,
            IOfferTypeConfigService service,
            IDialogHandler dialogHandler,
            IOfferDialogs offerDialogs,
            IOfferTypeService offerTypeService)
            : base(configuration, eventAggregator)
        {

            this.service = service;
            this.dialogHandler = dialogHandler;
            this.offerDialogs = offerDialogs;
            this.offerTypeService = offerTypeService;

        }


        public ObservableCollection<OfferTypeConfig> OfferTypeConfigs
        {
            get { return offerTypeConfigs; }
            set { if (offerTypeConfigs == value) { return; } offerTypeConfigs = value; SetRowCountText(); NotifyOfPropertyChange(() => OfferTypeConfigs); }
        }

        public List<OfferTypeConfig> SelectedOfferTypeConfigs
        {
            get { return selectedOfferTypeConfigs; }
            set { if (selectedOfferTypeConfigs == value) { return; } selectedOfferTypeConfigs = value; SetRowCountText(); NotifyOfPropertyChange(() => SelectedOfferTypeConfigs); }
        }

        public OfferTypeConfig SelectedOfferTypeConfig
        {
            get { return selectedOfferTypeConfig; }
            set
            {
                if (selectedOfferTypeConfig == value) { return; }
                selectedOfferTypeConfig = value;
                base.EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedOfferTypeConfig);
            }
        }

        public List<OfferType> OfferTypes
        {
            get { return offerTypes; }
            // Unlike the grid collections, this setter does not touch the row count text.
            set { if (offerTypes == value) { return; } offerTypes = value; NotifyOfPropertyChange(() => OfferTypes); }
        }

        public async override Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                // Configs are fetched first. If this fetch or the offer type fetch below fails,
                // the method returns with both OfferTypeConfigs and OfferTypes unchanged.
                ResponseDTO<List<OfferTypeConfig>> response = await service.GetOfferTypeConfigs(WloperatorId);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Offer Type configs"), response.Errors);
                    return;
                }

                ResponseDTO<List<OfferType>> offerTypeResponse = await offerTypeService.GetOfferTypes();
                if (!offerTypeResponse.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Offer types"), offerTypeResponse.Errors);
                    return;
                }
                OfferTypes = new List<OfferType>(offerTypeResponse.Data);

                response.Data.ForEach(config =>
                {
                    // Names are matched by Id, and a config with no matching type gets a null
                    // name. For example, with types 1 and 2 loaded, a config with OfferTypeId 3
                    // ends with OfferTypeName null.
                    config.OfferTypeName = OfferTypes.Where(x => x.Id == config.OfferTypeId).FirstOrDefault()?.Name;
                    config.ObjectState = ObjectState.Unchanged;
                });

                OfferTypeConfigs = new ObservableCollection<OfferTypeConfig>(response.Data);

            }
            finally
            {
                ShowBusyIndicator = false;

            }
        }

        public async override Task<bool> SaveData()
        {

            try
            {
                var changedRows = OfferTypeConfigs.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
                if (changedRows.Count == 0)
                {
                    return true;
                }

                // The busy indicator is set only after the empty check, so a save with nothing to
                // do never shows it.
                ShowBusyIndicator = true;

                Dictionary<string, List<ErrorDTO>> errors = new Dictionary<string, List<ErrorDTO>>();

                foreach (OfferTypeConfig row in changedRows)
                {
                    ResponseDTO<OfferTypeConfig> response = null;                   
                     if (row.ObjectState == ObjectState.Deleted)
                    {
                        // A config is identified by operator id and offer type id; no separate row
                        // id is used.
                        var deleted = await service.DeleteOfferTypeConfig(row.WLOperatorId, row.OfferTypeId);
                        response = deleted.Success ? new ResponseDTO<OfferTypeConfig>() { Success = true } : new ResponseDTO<OfferTypeConfig>(deleted.Errors);
                    }
                    else
                    {
                        // Added and edited rows share one call, so the Added state needs no branch
                        // of its own.
                        response = await service.CreateOrUpdateOfferTypeConfig(row.WLOperatorId, row);
                    }

                    if (!response.Success)
                    {
                        // Keyed by type id and name; failing rows that share both are combined.
                        string errorKey = string.Format("{0}: {1}", row.OfferTypeId, row.OfferTypeName);
                        errors.AddErrors(errorKey, response.Errors);
                    }
                    else
                    {
                        // changedRows is a separate list, so removing here does not disturb the
                        // loop; a successful delete has no Data and just leaves the list.
                        OfferTypeConfigs.Remove(row);

                        if (response.Data != null)
                        {
                            // The name on the local row was resolved from OfferTypes, so it is
                            // copied onto the returned config that replaces the row.
                            response.Data.OfferTypeName = row.OfferTypeName;
                            response.Data.ObjectState = ObjectState.Unchanged;
                            OfferTypeConfigs.Add(response.Data);
                        }
                    }
                }
                if (errors.Count > 0)
                {
                    dialogHandler.ShowErrors(errors);
                    return false;
                }
                return true;
            }
            finally
            {
                ShowBusyIndicator = false;

            }
        }

        public override void HandleNewEvent()
        {
            // WLOperatorId is taken from the current operator; OfferTypeId is left for the dialog
            // to fill in.
            OfferTypeConfig element = new OfferTypeConfig()
            {
                WLOperatorId = WloperatorId,
                ObjectState = ObjectState.Added,
            };

            var response = offerDialogs.ShowOfferTypeConfigDetail(element, OfferTypes, TelerikTheme, Translation.GetTranslation("New Offer Type Config"));

            // A null response, or any result other than OK, discards the new config.
            if (response == null || response.Response != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // The name can only be resolved after the dialog, once the chosen OfferTypeId is
            // known.
            response.Data.OfferTypeName = OfferTypes.Where(x => x.Id == response.Data.OfferTypeId).FirstOrDefault()?.Name;
            OfferTypeConfigs.Add(response.Data);
        }


        public void OpenOfferTypeConfig(OfferTypeConfig value)
        {
            // Snapshot of the row and its state, because the dialog edits value in place.
            OfferTypeConfig backuped = new OfferTypeConfig();
            ObjectState backupState = value.ObjectState;

            ObjectManipulator.CopyProperties(value, backuped);

            string caption = string.Format("{0}: {1}", Translation.GetTranslation("Edit Offer Type Config"), value.OfferTypeId);
            var response = offerDialogs.ShowOfferTypeConfigDetail(value, OfferTypes, TelerikTheme, caption);

            if (response == null || response.Response != System.Windows.Forms.DialogResult.OK)
            {
                // A cancelled edit restores every copied property and ObjectState, so the row
                // saves as it would have before.
                ObjectManipulator.CopyProperties(backuped, value);
                value.ObjectState = backupState;
            }
            else
            {
                // On OK the name is looked up again, since the dialog may have changed
                // OfferTypeId.
                value.OfferTypeName = OfferTypes.Where(x => x.Id == value.OfferTypeId).FirstOrDefault()?.Name;
        }
        }


        public void OfferTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores sender and e; it only refreshes the selected config's name from its current
            // OfferTypeId, and does nothing without a selection.
            if(SelectedOfferTypeConfig == null) { return; }

            SelectedOfferTypeConfig.OfferTypeName = OfferTypes.Where(x => x.Id == SelectedOfferTypeConfig.OfferTypeId).FirstOrDefault()?.Name;
        }

    }
}
