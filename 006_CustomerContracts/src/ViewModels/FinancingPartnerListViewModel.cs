/*
 * Grid screen for one operator's financing partners, covering load, batch save, history and edit
 * dialogs. LoadData fetches the partners and resets each to Unchanged; edits then mark rows
 * Modified, and new rows enter as Added. SaveData sends each non-Unchanged row to the service
 * according to its state. A saved row is replaced by the returned copy reset to Unchanged, or
 * dropped if it was Deleted, while failed rows stay and their errors are shown together.
 * RowDoubleClick and HandleNewEvent open the shared edit dialog and keep, revert or discard
 * changes based on its result.
 */
using Caliburn.Micro;
using CommonDTO;
using Events;
using Microsoft.Extensions.Configuration;
using Translations;
using WpfControls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using WpfControls.Layout;
using ObjectManipulator = WpfControls.ObjectManipulator;
using CustomerContracts.Services;
using WPFDialogs.Interfaces;
using Translation = Translations.Translation;
using CustomerContracts.Model;
using CommonDTO.Extensions;

namespace CustomerContracts.ViewModels
{
    public class FinancingPartnerListViewModel : CommonListViewModel
    {
        private readonly IFinancingPartnerService financingPartnerService;
        private readonly IDialogHandler dialogHandler;
        private readonly IContractDialog contractDialogHandler;

        private FinancingPartner selectedFinancingPartner;
        private List<FinancingPartner> allMobileNumbers = new();
        private ObservableCollection<FinancingPartner> financingPartners = new();
        private List<FinancingPartner> selectedFinancingPartners = new();

        public FinancingPartnerListViewModel(IConfiguration configuration, IEventAggregator eventAggregator,
            IFinancingPartnerService financingPartnerService,
            IDialogHandler dialogHandler, IContractDialog contractDialogHandler) : base(configuration, eventAggregator)
        {
            this.financingPartnerService = financingPartnerService;
            this.dialogHandler = dialogHandler;
            this.contractDialogHandler = contractDialogHandler;
        }

        public ObservableCollection<FinancingPartner> FinancingPartners
        {
            get => financingPartners;
            set
            {
                if (financingPartners == value) return;
                financingPartners = value;
                NotifyOfPropertyChange(() => FinancingPartners);
            }
        }

        public List<FinancingPartner> SelectedFinancingPartners
        {
            get => selectedFinancingPartners;
            set
            {
                if (value == selectedFinancingPartners) return;
                selectedFinancingPartners = value;
                NotifyOfPropertyChange(() => SelectedFinancingPartners);
            }
        }

        public FinancingPartner SelectedFinancingPartner
        {
            get => selectedFinancingPartner;
            set
            {
                if (value == selectedFinancingPartner) return;
                selectedFinancingPartner = value;
                // Publishes every selection change, null included, to subscribers before raising
                // the property change.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedFinancingPartner);
            }
        }
        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                var response = await financingPartnerService.GetFinancingPartners(WloperatorId, false);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors("Load Financing partners", response.Errors, null, null);
                    // The finally block still runs base.LoadData and clears the busy flag, and
                    // FinancingPartners keeps its previous rows.
                    return;
                }
                // Resets every loaded row to Unchanged so that only later edits count as pending
                // for SaveData.
                response.Data.ForEach(x => x.ObjectState = ObjectState.Unchanged);
                FinancingPartners = new(response.Data);
            }
            finally
            {
                await base.LoadData();
                ShowBusyIndicator = false;
            }
        }

        public override async Task<bool> SaveData()
        {
            try
            {
                ShowBusyIndicator = true;
                // Copied into a list because the loop removes and adds rows in FinancingPartners,
                // which would break enumeration of the live collection.
                var modified = FinancingPartners.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
                if (!modified.Any())
                {
                    // No pending rows returns false, the same value a failed save returns.
                    return false;
                }

                var errors = new Dictionary<string, List<ErrorDTO>>();
                foreach (var financingPartner in modified)
                {
                    // Added rows are created, and Deleted rows are deleted by operator and id;
                    // that untyped result is turned into a typed one holding either the row itself
                    // or its errors. Every other non-Unchanged state is sent as an update.
                    var response =
                        financingPartner.ObjectState == ObjectState.Added ?
                        await this.financingPartnerService.CreateFinancingPartner(financingPartner) :
                        financingPartner.ObjectState == ObjectState.Deleted ? await this.financingPartnerService.DeleteFinancingPartner(financingPartner.WlOperatorId, financingPartner.Id) is var deleted && deleted.Success ? new ResponseDTO<FinancingPartner>(financingPartner) : new ResponseDTO<FinancingPartner>(deleted.Errors) :
                        await this.financingPartnerService.UpdateFinancingPartner(financingPartner);
                    if (!response.Success)
                    {
                        // The key joins name and id; errors of failing partners with the same name and
                        // id are collected under one key.
                        var errorKey = $"{financingPartner.Name} - {financingPartner.Id}";
                        errors.AddErrors(errorKey, response.Errors);
                        continue;
                    }

                    // Each saved row leaves its place, and unless it was deleted, the service's
                    // returned object is appended at the end in its stead.
                    FinancingPartners.Remove(financingPartner);
                    if (financingPartner.ObjectState != ObjectState.Deleted)
                    {
                        // Needs Data on every successful create or update; the row is reset so it
                        // is not sent again.
                        response.Data.ObjectState = ObjectState.Unchanged;
                        FinancingPartners.Add(response.Data);
                    }
                }

                if (errors.Any())
                {
                    dialogHandler.ShowErrors(errors);
                    // Successful rows were already replaced, so saving again resends only the
                    // failed ones.
                    return false;
                }

                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public void ShowHistory()
        {
            if (SelectedFinancingPartner is null)
                return;

            // For id 7 the title is the translated "Data History" text followed by ": 7".
            var tle = $"{Translation.GetTranslation("Data History")}: {SelectedFinancingPartner.Id}";
            contractDialogHandler.ShowFinancingPartnerHistory(WloperatorId, SelectedFinancingPartner.Id, tle);
        }

        public void RowDoubleClick(FinancingPartner configValue)
        {
            // Snapshot of the row's values, copied back unless the dialog returns OK.
            var original = new FinancingPartner();
            var state = configValue.ObjectState;
            ObjectManipulator.CopyProperties(configValue, original);
            var title = $"{Translation.GetTranslation("Edit")}: {configValue.Id}";
            var response = contractDialogHandler.ShowEditFinancingPartner(configValue, title, TelerikTheme);
            // A null result, Cancel or any other result besides OK falls through to the revert.
            if (response != null && response.Response == System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            //revert to original data
            ObjectManipulator.CopyProperties(original, configValue);
            // Reassigned after the copy-back so the row ends with the state it had before the
            // dialog, whatever the copy did to it.
            configValue.ObjectState = state;
        }

        public override void HandleNewEvent()
        {
            var itemModelBaseResponsibilityCenter = new FinancingPartner();
            // Marked Added first so SaveData creates it; setting WlOperatorId below leaves it
            // Added, because only Unchanged rows switch to Modified.
            itemModelBaseResponsibilityCenter.ObjectState = ObjectState.Added;
            itemModelBaseResponsibilityCenter.WlOperatorId = WloperatorId;

            string title = Translation.GetTranslation("New external number");
            var response = contractDialogHandler.ShowEditFinancingPartner(itemModelBaseResponsibilityCenter, title,
                TelerikTheme);
            // A null result or Cancel discards the new row; any other result adds it to the grid
            // for the next SaveData to create.
            if (response == null || response.Response == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }

            FinancingPartners.Add(itemModelBaseResponsibilityCenter);

        }

    }
}
