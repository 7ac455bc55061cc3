/*
 * Backs an editable list of SIM card warnings for one operator. LoadData fetches the warnings
 * through the repository and marks each one Unchanged. SaveData sends every row whose ObjectState
 * is Added, Modified or Deleted to the matching create, update or delete call, then rebuilds
 * Warnings from the results and any failed rows. UpdatingData is raised while either call runs and
 * is cleared in finally blocks. Repository errors are turned into dialog errors and shown through
 * the dialog handler. HandleNewEvent appends a pending row that the next save will create.
 */
using Caliburn.Micro;
using Mobiles.Contracts.Enums;
using Mobiles.Presentation;
using Mobiles.Model;
using System.Threading.Tasks;
using System.Collections.Generic;
using Microsoft.Extensions.Configuration;
using System.Linq;
using WpfControls;
using WPFDialogs.Interfaces;
using System.Collections.ObjectModel;
using CommonDTO.Extensions;

namespace Mobiles.ViewModels
{
    public class SimCardWarningListViewModel : CommonListViewModel
    {
        private readonly ISimCardWarningRepository simCardWarningRepository;
        private readonly IEventAggregator eventAggregator;
        private readonly IConfiguration configuration;
        private readonly IDialogHandler dialogHandler;

        private SimCardWarning selectedWarning;
        private bool updatingData;
        /// <summary>
        /// LoadData and SaveData replace this collection as a whole, so the Warnings setter's
        /// change notification is what refreshes a bound view; HandleNewEvent instead adds in place
        /// and relies on the collection's own notification.
        /// </summary>
        private ObservableCollection<SimCardWarning> warnings = new();
        private List<SimCardWarning> selectedWarnings = new();


        public SimCardWarningListViewModel(ISimCardWarningRepository simCardWarningRepository, IEventAggregator eventAggregator, IConfiguration configuration, IDialogHandler dialogHandler) : base(configuration, eventAggregator)
        {
            this.simCardWarningRepository = simCardWarningRepository;
            this.eventAggregator = eventAggregator;
            this.configuration = configuration;
            this.dialogHandler = dialogHandler;

            // Registers this instance with the event aggregator as a subscriber.
            this.eventAggregator.Subscribe(this);
        }

        public ObservableCollection<SimCardWarning> Warnings
        {
            get => warnings;
            set
            {
                // This is a reference comparison: assigning the same collection instance raises no
                // notification, while a new collection with equal contents does.
                if (warnings == value) return;
                warnings = value;
                NotifyOfPropertyChange(() => Warnings);
            }
        }
        public List<SimCardWarning> SelectedWarnings
        {
            get => selectedWarnings;
            set
            {
                if (selectedWarnings == value) return;
                selectedWarnings = value;
                NotifyOfPropertyChange(() => SelectedWarnings);
            }
        }
        public SimCardWarning SelectedWarning
        {
            get => selectedWarning; set
            {
                if (selectedWarning == value) return;
                selectedWarning = value;
                NotifyOfPropertyChange(() => SelectedWarning);
            }
        }

        public bool UpdatingData
        {
            get => updatingData;
            set
            {
                if (updatingData == value) return;
                updatingData = value;
                NotifyOfPropertyChange(() => UpdatingData);
            }
        }


        public override async Task LoadData()
        {
            try
            {
                UpdatingData = true;
                // Fetches the warnings for the operator id inherited from the base view model.
                var response = await simCardWarningRepository.GetSimCardWarnings(WloperatorId);

                if (!response.Success)
                {
                    UpdatingData = false;
                    Dictionary<string, List<WPFDialogs.Presentation.Error>> errors = new();
                    // All repository errors go under a single key, the translated "Error" label,
                    // and each error code is converted to a string.
                    errors.Add(Translations.Translation.GetTranslation("Error"), response.Errors.Select(x => new WPFDialogs.Presentation.Error(x.Code.ToString(), x.Message)).ToList());
                    dialogHandler.ShowErrors(errors);
                    return;
                }

                // Each DTO is wrapped in a SimCardWarning and marked Unchanged, so SaveData skips
                // it until its state changes.
                var converted = response.Data.Select(x => new SimCardWarning(x)).ToList();
                converted.ForEach(x => x.ObjectState = MobilesObjectState.Unchanged);
                Warnings = new(converted);
                UpdatingData = false;
            }
            finally
            {
                // Clears the busy flag even when the repository call throws; the exception still
                // reaches the caller.
                UpdatingData = false;
            }
        }
        public async override Task<bool> SaveData()
        {
            try
            {
                UpdatingData = true;
                // Rows are split by state: Unchanged rows are kept as they are, and all others are
                // sent to the repository one at a time, in list order.
                List<SimCardWarning> modified = Warnings.Where(x => x.ObjectState != MobilesObjectState.Unchanged).ToList();
                List<SimCardWarning> unchanged = Warnings.Where(x => x.ObjectState == MobilesObjectState.Unchanged).ToList();

                Dictionary<string, List<WPFDialogs.Presentation.Error>> errors = new();
                List<SimCardWarning> failed = new();
                foreach (var warning in modified)
                {
                    // This default response is only replaced for Added, Modified or Deleted; for
                    // any other state its Success value alone decides the outcome.
                    var response = new ResponseDTO<Contracts.DTOs.SimCardWarningDTO>();
                    if (warning.ObjectState == MobilesObjectState.Added)
                        response = await simCardWarningRepository.CreateSimCardWarning(warning);
                    else if (warning.ObjectState == MobilesObjectState.Modified)
                        response = await simCardWarningRepository.UpdateSimCardWarning(warning);
                    else if (warning.ObjectState == MobilesObjectState.Deleted)
                    {
                        var removed = await simCardWarningRepository.DeleteSimCardWarning(warning.WLOperatorId, warning.Id);
                        // Delete returns no warning data, so only success and errors are copied;
                        // Data stays unset and a deleted row drops out of the rebuilt list.
                        response = new() { Success = removed.Success, Errors = removed.Errors };
                    }

                    if (!response.Success)
                    {
                        // Errors are keyed by SimCardType; failures with the same type are combined
                        // under one key.
                        string errorKey = warning.SimCardType.ToString();
                        List<WPFDialogs.Presentation.Error> rowErrors = response.Errors.Select(x => new WPFDialogs.Presentation.Error(x.Code.ToString(), x.Message)).ToList();
                        errors.AddErrors(errorKey, rowErrors);
                        // A failed item keeps its state and stays in the rebuilt list, so its
                        // edit can be retried.
                        failed.Add(warning);
                        continue;
                    }

                    // A successful create or update adds a fresh row built from the returned data;
                    // the edited local instance is not kept.
                    if (response.Data != null)
                        unchanged.Add(new(response.Data));
                }

                // Every kept row is marked Unchanged, and failed rows are appended after them with
                // their states untouched, so order can change: for [A unchanged, B modified and
                // failing, C added and succeeding] the result is [A, C, B].
                unchanged.ForEach(x => x.ObjectState = MobilesObjectState.Unchanged);
                Warnings = new(unchanged.Concat(failed));

                // Errors are shown only after the list is rebuilt, with all failures in one
                // dialog.
                if (errors.Count > 0)
                    dialogHandler.ShowErrors(errors);

                // True is returned even when some items failed; failures are shown in the error
                // dialog and stay pending in the list.
                return true;

            }
            finally
            {
                UpdatingData = false;
            }
        }

        public override void HandleNewEvent()
        {
            // The new row has Id 0 and defaults to Prepaid for the current operator; it reaches
            // the repository only on the next SaveData, through CreateSimCardWarning.
            Warnings.Add(new() { Id = 0, WLOperatorId = WloperatorId, SimCardType = SimCardType.Prepaid, ObjectState = MobilesObjectState.Added });
        }
    }
}
