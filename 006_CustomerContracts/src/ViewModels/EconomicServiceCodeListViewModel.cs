/*
 * Loads, edits and saves a grid of economic service codes for one operator. LoadData fetches the
 * general service code list and this operator's economic codes, then shows all errors together.
 * The cached service codes feed the edit dialog and the default for new rows. Rows carry an
 * ObjectState, set here or by the dialog. SaveData sends each row whose state is not Unchanged to
 * the service, then rebuilds the collection from the results. UpdatingData is true for the whole
 * of each load or save.
 */
using System;
using System.Threading.Tasks;
using CustomerContracts.Model;
using CustomerContracts.Services;
using WPFDialogs.Interfaces;
using Caliburn.Micro;
using ContractRating.Contracts.DTOs;
using CustomerContracts.Layout;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WpfControls;
using WPFDialogs.DialogResults;
using WPFDialogs.Presentation;
using CommonDTO.Extensions;

namespace CustomerContracts.ViewModels
{
    public class EconomicServiceCodeListViewModel : CommonListViewModel
    {
        private readonly IEventAggregator eventAggregator;
        private readonly IServiceCodeService serviceCodeService;
        private readonly IConfiguration configuration;
        private readonly IContractDialog contractDialog;
        private readonly IDialogHandler dialogHandler;
        private readonly IEconomicServiceCodeService service;
        /// <summary>
        /// Backing field for UpdatingData. It is true only while LoadData or SaveData runs, and
        /// each resets it in a finally block.
        /// </summary>
        private bool updatingData;
        private EconomicServiceCode selectedEconomicServiceCode;
        /// <summary>
        /// Cache of general service codes. It is replaced only by a fully successful LoadData and
        /// stays empty until then.
        /// </summary>
        private List<ServiceCodeDTO> serviceCodes = new List<ServiceCodeDTO>();
        private ObservableCollection<EconomicServiceCode> economicServiceCodes = new ObservableCollection<EconomicServiceCode>();
        private List<EconomicServiceCode> selectedEconomicServiceCodes = new List<EconomicServiceCode>();

        public EconomicServiceCodeListViewModel(IEventAggregator eventAggregator, IServiceCodeService serviceCodeService,
          IConfiguration configuration, IContractDialog contractDialog, IDialogHandler dialogHandler, IEconomicServiceCodeService service)
          : base(configuration, eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            this.serviceCodeService = serviceCodeService;
            this.configuration = configuration;
            this.contractDialog = contractDialog;
            this.dialogHandler = dialogHandler;
            this.service = service;
            // Subscribes this instance to the shared aggregator so it receives the messages
            // published there.
            this.eventAggregator.Subscribe(this);
        }

        public bool UpdatingData
        {
            get => this.updatingData;
            set
            {
                // Skips equal values so bindings get no redundant change notifications.
                if (this.updatingData == value)
                {
                    return;
                }
                this.updatingData = value;
                this.NotifyOfPropertyChange((() => UpdatingData));
            }
        }

        public ObservableCollection<EconomicServiceCode> EconomicServiceCodes
        {
            get => this.economicServiceCodes;
            set
            {
                if (this.economicServiceCodes == value)
                {
                    return;
                }
                this.economicServiceCodes = value;
                this.NotifyOfPropertyChange((() => EconomicServiceCodes));
            }
        }

        public List<EconomicServiceCode> SelectedEconomicServiceCodes
        {
            get => this.selectedEconomicServiceCodes;
            set
            {
                if (this.selectedEconomicServiceCodes == value)
                {
                    return;
                }
                this.selectedEconomicServiceCodes = value;
                this.NotifyOfPropertyChange((() => SelectedEconomicServiceCodes));
            }
        }

        public EconomicServiceCode SelectedEconomicServiceCode
        {
            get => this.selectedEconomicServiceCode;
            set
            {
                if (this.selectedEconomicServiceCode == value)
                {
                    return;
                }
                this.selectedEconomicServiceCode = value;
                this.NotifyOfPropertyChange((() => SelectedEconomicServiceCode));
            }
        }


        /// <summary>
        /// Both requests run one after the other, and the second runs even if the first fails.
        /// Every failure is therefore gathered into one error dialog.
        /// </summary>
        public override async Task LoadData()
        {
            try
            {
                this.UpdatingData = true;

                // Errors are keyed by source name, one entry per failed request.
                var errors = new Dictionary<string, List<Error>>();

                var responseServiceCodes = await this.serviceCodeService.GetServiceCodes();
                if (!responseServiceCodes.Success)
                {
                    errors.Add("Service Codes", responseServiceCodes.Errors
                                .Select(x => new Error(x.ErrorCode.ToString(), x.Message))
                                .ToList());
                }

                var response = await this.service.GetServiceCodes(this.WloperatorId);
                if (!response.Success)
                {
                    errors.Add("Economic Service Code", response.Errors
                                .Select(x => new Error(x.ErrorCode.ToString(), x.Message))
                                .ToList());
                }

                // If either request failed, nothing is replaced and the grid keeps whatever it
                // showed before.
                if (errors.Any())
                {
                    this.dialogHandler.ShowErrors(errors);
                    return;
                }

                this.serviceCodes = responseServiceCodes.Data;

                // Every loaded row is flagged IsInitialized before it goes into the grid.
                response.Data.ForEach(x => x.IsInitialized = true);
                // A new collection instance makes the setter raise a change notification, which
                // rebinds the grid.
                this.EconomicServiceCodes = new ObservableCollection<EconomicServiceCode>(response.Data);
            }
            finally {
                this.UpdatingData = false;
            }
        }

        /// <summary>
        /// Returns true only if every pending change succeeded. On failure, the grid collection
        /// stays as it was and false is returned.
        /// </summary>
        public override async Task<bool> SaveData()
        {
            try
            {
                this.UpdatingData = true;

                // Rows are split into pending and Unchanged. The Unchanged rows seed the list that
                // replaces the grid on success.
                var changed = this.EconomicServiceCodes.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
                var newList = this.EconomicServiceCodes.Where(x => x.ObjectState == ObjectState.Unchanged).ToList();

                var errors = new Dictionary<string, List<Error>>();
                foreach (var change in changed)
                {
                    CommonDTO.ResponseDTO<EconomicServiceCode> response = null;
                    // Added rows are created and Modified rows are updated. Any other state that
                    // is not Unchanged is sent as a removal by operator Id and row Id.
                    if (change.ObjectState == ObjectState.Added)
                    {
                        response = await this.service.CreateServiceCode(change);
                    }
                    else if (change.ObjectState == ObjectState.Modified)
                    {
                        response = await this.service.UpdateServiceCode(change);
                    }
                    else
                    {
                        // A successful removal leaves response null. The continue below then skips
                        // the row, so it drops out of the rebuilt list.
                        var deleted = await this.service.RemoveServiceCode(change.WLOperatorId, change.Id);
                        if (!deleted.Success)
                        {
                            response = new CommonDTO.ResponseDTO<EconomicServiceCode>(deleted.Errors);
                        }
                    }

                    if (response == null) continue;
                    if (!response.Success)
                    {
                        // Errors are keyed by row Id. Two failing added rows both have Id 0, so
                        // their errors share one entry.
                        var key = change.Id.ToString();
                        errors.AddErrors(key, response.Errors.Select(x => new Error(x.ErrorCode.ToString(), x.Message)).ToList());
                        continue;
                    }
                    // The server's Id is copied back and the state cleared on the local object. A
                    // retry after another row fails therefore skips this creation. The rebuilt
                    // list receives response.Data, not this object.
                    if (change.ObjectState == ObjectState.Added)
                    {
                        change.Id = response.Data.Id;
                        change.ObjectState = ObjectState.Unchanged;
                    }
                    newList.Add(response.Data);
                    response = null;
                }

                // On any failure the collection is not replaced. Rows that were Modified or
                // Deleted keep their states and are sent again on the next save.
                if (errors.Any())
                {
                    this.dialogHandler.ShowErrors(errors);
                    return false;
                }

                this.EconomicServiceCodes = new ObservableCollection<EconomicServiceCode>(newList);
                return true;
            }
            finally
            {
                this.UpdatingData = false;
            }
        }

        public override void SetRowCountText()
        {
              // Two lines of text: the number of selected rows, then the total number of rows.
              var txt = $"Valgt: {this.SelectedEconomicServiceCodes.Count()}{Environment.NewLine}I alt: {this.EconomicServiceCodes.Count()}";
              RowCountText = txt;
        }

        /// <summary>
        /// Opens the edit dialog on the clicked row with a copy of the cached service codes as
        /// choices.
        /// </summary>
        public void RowDoubleClick(EconomicServiceCode serviceCode)
        {
            var title = Translations.Translation.GetTranslation("Edit for Service Code Economic") + $": {serviceCode.Id}";
            var result = this.contractDialog.ShowEditEconomicServiceCode(new ObservableCollection<ServiceCodeDTO>(this.serviceCodes), title, serviceCode);
            // Any result other than OK resets the row to Unchanged, so the next SaveData skips it.
            if (result.Response != System.Windows.Forms.DialogResult.OK)
            {
                serviceCode.ObjectState = ObjectState.Unchanged;
            }
        }

        /// <summary>
        /// Builds a new unsaved row, defaulting to the first loaded service code. With no service
        /// codes loaded the default Id value is used.
        /// </summary>
        public override void HandleNewEvent()
        {
            // Id 0 marks the row as unsaved until SaveData copies in the server Id.
            var serviceCode = new EconomicServiceCode
            {
                Id = 0,
                WLOperatorId = this.WloperatorId,
                ServiceCodeId = this.serviceCodes.Select(x => x.Id).FirstOrDefault(),
                ObjectState = ObjectState.Added
            };
            var title = Translations.Translation.GetTranslation("New Economic Service Code");
            var result = this.contractDialog.ShowEditEconomicServiceCode(new ObservableCollection<ServiceCodeDTO>(this.serviceCodes), title, serviceCode);
            // Only Cancel discards the row. Any other dialog result adds it.
            if (result.Response == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            // The row keeps ObjectState.Added, so the next SaveData creates it on the server.
            this.EconomicServiceCodes.Add(serviceCode);
        }
    }
}
