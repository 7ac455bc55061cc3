/*
 * Loads phone numbers for one chosen status from the number client and turns them into range rows,
 * filtered by network operator and, on request, by company. It then runs reserve, withhold,
 * release, reclassify and whitelabel-move actions on the numbers picked in a grid. LoadData builds
 * the status list, resolves whitelabel operators and fetches "Available" numbers through
 * GetNumberRangesNew. That method stores IndividualNumbers and calls ToggleShowAsRanges, which
 * rebuilds TranslatableRanges and FilteredTranslatableRanges. SelectionChanged maps the picked
 * rows back to individual numbers by MSISDN, and each action sends them to the client and calls
 * Refresh on success, which re-fetches for the selected status.
 */
using ApiClients.NumberCentralAPI;
using ApiClients.WhitelabelAPI;
using Authentication;
using CommonDTO;
using Caliburn.Micro;
using ErpService.Contracts.DTO;
using Events;
using Microsoft.Extensions.Configuration;
using NumberCentral.Contracts.DTO;
using NumberCentral.Contracts.Enums;
using NumberCentral.Dialogs;
using NumberCentral.Dialogs.DialogResults;
using NumberCentral.HelperMethods;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using WpfControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls.GridView;
using Translations;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.ObjectModel;
using TelerikCommon = Telerik.Windows.Controls;

namespace NumberCentral.ViewModels
{
    /// <summary>
    /// Subscribes itself to the event aggregator in the constructor, so language changes and
    /// row-count toggles reach the Handle methods below.
    /// </summary>
    public class NumbersOverviewViewModel : CommonListViewModel, IHandle<LanguageChanged>, IHandle<ShowRowCountEvent>
    {
        private readonly IEventAggregator eventAggregator;
        private readonly INumberCentralClient numberClient;
        /// <summary>
        /// Opens the reserve and move-whitelabel dialogs; their OK result triggers a Refresh.
        /// </summary>
        private readonly INumberCentralDialog _dialog;
        /// <summary>
        /// Receives the error dictionary built by HandleAndShowErrors.
        /// </summary>
        private readonly IDialogHandler dialogHandler;
        private readonly IWLClient wlClient;
        /// <summary>
        /// Read only by GetWLOperators to decide whether whitelabel operators are loaded at all.
        /// </summary>
        private readonly ITokenManager tokenManager;

        /// <summary>
        /// Setting this only raises the notification; the ranges are rebuilt with the new mode only
        /// when ToggleShowAsRanges runs.
        /// </summary>
        public bool ShowAsRanges
        {
            get => showAsRanges;
            set
            {
                showAsRanges = value;
                NotifyOfPropertyChange(() => ShowAsRanges);
            }
        }

        /// <summary>
        /// Only stores the flag; SetShowOnlyCurrentCompany is what applies or removes the company
        /// filter.
        /// </summary>
        public bool ShowOnlyCurrentCompany
        {
            get => showOnlyCurrentCompany;
            set
            {
                showOnlyCurrentCompany = value;
                NotifyOfPropertyChange(() => ShowOnlyCurrentCompany);
            }
        }

        /// <summary>
        /// Written by SetRowCountText whenever the selection or the filtered list changes.
        /// </summary>
        public string SelectedRowCountText
        {
            get => selectedRowCountText; set
            {
                selectedRowCountText = value;
                NotifyOfPropertyChange(() => SelectedRowCountText);
            }
        }

        /// <summary>
        /// Set once in LoadData from the size of the filtered list at load time.
        /// </summary>
        public string SearchedRowCountText
        {
            get => searchedRowCountText;
            set
            {
                searchedRowCountText = value;
                NotifyOfPropertyChange(() => SearchedRowCountText);
            }
        }

        /// <summary>
        /// One entry of the status picker: Status is the text sent to GetNumbers, Code is the
        /// number Refresh and GetNumberRangesNew use to look the entry up, and DisplayName is the
        /// translated label.
        /// </summary>
        public class NumberStatus
        {
            public string DisplayName { get; set; }
            public string Status { get; set; }
            public int Code { get; set; }
        }

        /// <summary>
        /// Picker entry built from a NetworkOperator enum value; OperatorId is cast back to the
        /// enum when filtering ranges.
        /// </summary>
        public class Operator
        {
            public string OperatorName { get; set; }
            public int OperatorId { get; set; }
        }

        /// <summary>
        /// Wraps a range with a status text so the grid rows carry both.
        /// </summary>
        public class TranslatableRange
		{
            public NumberRangeDTO Range { get; set; }
            public string TransStatus { get; set; }
            /// <summary>
            /// Inclusive size of the range: RangeFrom 100 and RangeTo 104 give 104 - 100 + 1 = 5.
            /// </summary>
            public int Count => (int)(Range.RangeTo - Range.RangeFrom) + 1;
        }

        private Theme telerikTheme = null;

        /// <summary>
        /// True only for users whose token holds the whitelabel-only function, as decided in
        /// GetWLOperators.
        /// </summary>
        public bool CrossWL
		{
            get => crossWL;
            set
            {
                crossWL = value;
                NotifyOfPropertyChange(() => CrossWL);
            }
        }

        public WlOperatorDTO SelectedWlOperator
        {
            get => selectedWlOperator; set
            {
                selectedWlOperator = value;
                NotifyOfPropertyChange(() => SelectedWlOperator);
            }
        }

        public List<WlOperatorDTO> WLOperators
        {
            get => wlOperators;
            set
            {
                wlOperators = value;
                NotifyOfPropertyChange(() => WLOperators);
            }
        }

        /// <summary>
        /// Refresh assigns this to itself so the notification is raised again after new data
        /// arrives.
        /// </summary>
        public override string SearchText
        {
            get { return searchText; }
            set
            {
                searchText = value;
                NotifyOfPropertyChange(() => SearchText);
            }
        }

        /// <summary>
        /// Full set of range rows for the current fetch; filteredTranslatableRanges is its subset
        /// for the selected operator and, optionally, the current company.
        /// </summary>
        private List<TranslatableRange> translatableranges;
        private List<TranslatableRange> filteredTranslatableRanges;
        /// <summary>
        /// Numbers from the last successful fetch; SelectionChanged searches it to expand selected
        /// ranges into numbers.
        /// </summary>
        private List<NumberDTO> individualNumbers;
        /// <summary>
        /// Filled in place by SelectionChanged, so adding or removing items raises no property
        /// notification.
        /// </summary>
        private List<NumberDTO> selectedIndividualNumbers;

        private List<WlOperatorDTO> wlOperators;
        private WlOperatorDTO selectedWlOperator;

        private ObservableCollection<NumberStatus> statuses;


        private List<Operator> networkOperators;
        private NumberStatus selectedStatus;
        private NumberRangeDTO selectedNumbers;
        private List<NumberRangeDTO> selectedNumberRanges;
        private Operator selectedOperator;
        private string statusLabel;
        private string operatorLabel;
        private string selectedRowCountText;
        private string searchedRowCountText;
        private bool showAsRanges;
        private bool crossWL;
        private bool showOnlyCurrentCompany;
        private string searchText;
        private string currentCompanyLabel;
        private string rangesLabel;

        public string CurrentCompanyLabel
        {
            get => currentCompanyLabel;
            set
            {
                currentCompanyLabel = value;
                NotifyOfPropertyChange(() => CurrentCompanyLabel);
            }
        }

        public string RangesLabel
        {
            get => rangesLabel;
            set
            {
                rangesLabel = value;
                NotifyOfPropertyChange(() => RangesLabel);
            }
        }

        public string StatusLabel
        {
            get => statusLabel;
            set
            {
                statusLabel = value;
                NotifyOfPropertyChange(()=>StatusLabel);
            }
        }
        public string OperatorLabel
        {
            get => operatorLabel;
            set
            {
                operatorLabel = value;
                NotifyOfPropertyChange(()=>OperatorLabel);
            }
        }

        public Operator SelectedOperator
        {
            get => selectedOperator;
            set
            {
                selectedOperator = value; 
                NotifyOfPropertyChange(()=>SelectedOperator);
            }
        }
        /// <summary>
        /// Each assignment also refreshes the selected-row text.
        /// </summary>
        public NumberRangeDTO SelectedNumbers
        {
            get => selectedNumbers;
            set
            {
                selectedNumbers = value;
                NotifyOfPropertyChange(() => SelectedNumbers);
                SetRowCountText();
            }
        }

        public List<NumberRangeDTO> SelectedNumberRanges
        {
            get => selectedNumberRanges;
            set
            {
                selectedNumberRanges = value; 
                NotifyOfPropertyChange(() => SelectedNumberRanges);
            }
        }

        public NumberStatus SelectedStatus
        {
            get => selectedStatus;
            set
            {
                selectedStatus = value;
                NotifyOfPropertyChange(() => SelectedStatus);
            }
        }

        public List<Operator> NetworkOperators
        {
            get => networkOperators;
            set
            {
                networkOperators = value;
                NotifyOfPropertyChange(()=>NetworkOperators);
            }
        }
        public ObservableCollection<NumberStatus> Statuses
        {
            get => statuses;
            set
            {
                statuses = value;
                NotifyOfPropertyChange(() => Statuses);
            }
        }

        public List<TranslatableRange> TranslatableRanges
        {
            get => translatableranges;
            set
            {
                translatableranges = value;
                NotifyOfPropertyChange(() => TranslatableRanges);
            }
        }

        /// <summary>
        /// Every reassignment, whether from Sort, the toggle or the company filter, refreshes the
        /// selected-row text.
        /// </summary>
        public List<TranslatableRange> FilteredTranslatableRanges
        {
            get => filteredTranslatableRanges;
            set
            {

                filteredTranslatableRanges = value;
                NotifyOfPropertyChange(() => FilteredTranslatableRanges);
                SetRowCountText();
            }
        }

        public List<NumberDTO> IndividualNumbers
        {
            get => individualNumbers;
            set
            {
                individualNumbers = value;
                NotifyOfPropertyChange(() => IndividualNumbers);
            }
        }
        /// <summary>
        /// The list every number action and the reserve dialog receive.
        /// </summary>
        public List<NumberDTO> SelectedIndividualNumbers
        {
            get => selectedIndividualNumbers;
            set
            {
                selectedIndividualNumbers = value;
                NotifyOfPropertyChange(() => SelectedIndividualNumbers);
            }
        }

        /// <summary>
        /// Notifies only when the theme actually changes.
        /// </summary>
        public override Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                if (telerikTheme != value)
                {
                    telerikTheme = value;
                    NotifyOfPropertyChange(() => TelerikTheme);
                }
            }
        }


        /// <summary>
        /// Statuses must be built before "Available" can be picked; the field is written directly,
        /// so that first pick raises no notification.
        /// </summary>
        public NumbersOverviewViewModel(INumberCentralDialog _dialog, IDialogHandler _dialogHandler, INumberCentralClient numberClient,
            IWLClient wlClient, IEventAggregator eventAggregator, IConfiguration configuration, ITokenManager tokenManager) : base(configuration, eventAggregator)
        {
            this.tokenManager = tokenManager;
            this.numberClient = numberClient;
            this.wlClient = wlClient;
            this._dialog = _dialog;
            dialogHandler = _dialogHandler;
            this.eventAggregator = eventAggregator;
            Statuses = new ObservableCollection<NumberStatus>();
            GetStatuses();
            // GetStatuses adds exactly one entry with Status "Available", so SingleOrDefault finds
            // that one.
            selectedStatus = Statuses.Where(s => s.Status == "Available").SingleOrDefault();
            this.eventAggregator.Subscribe(this);
            NetworkOperators = new List<Operator>();
            // Every NetworkOperator value becomes a picker entry except the one named "Unknown",
            // and the first remaining entry is preselected.
            var types = Enum.GetValues(typeof(NetworkOperator)).Cast<NetworkOperator>().ToList();
            foreach (NetworkOperator t in types)
            {
                var id = (int)t;
                string name = t.ToString();
                if (name != "Unknown")
                {
                    NetworkOperators.Add(new Operator { OperatorId = id, OperatorName = name });
                }
            }
            SelectedOperator = NetworkOperators.FirstOrDefault();
            // The selection lists start empty rather than null so SelectionChanged can clear them
            // and SetRowCountText can count them.
            SelectedIndividualNumbers = new List<NumberDTO>();
            SelectedNumberRanges = new List<NumberRangeDTO>();
            IndividualNumbers = new List<NumberDTO>();
        }

        /// <summary>
        /// Users without the whitelabel-only token function get CrossWL false and return before any
        /// call, leaving WLOperators untouched. Otherwise each whitelabel's ID and Name are copied
        /// into new operator entries and the first is preselected.
        /// </summary>
        public async Task GetWLOperators()
        {
            if (tokenManager.AuthTokenFunctions.Contains(CompanyService.Contracts.Enums.TokenFunctions.NUMBER_CENTRAL_WHITELABEL_ONLY_USER))
            {
                CrossWL = true;
            }
            else
            {
                CrossWL = false;
                return;
            }
            var res = await wlClient.GetWhitelabels();
            WLOperators = new List<WlOperatorDTO>();
            foreach (var wl in res)
            {
                WLOperators.Add(new WlOperatorDTO
                {
                    ID = wl.ID,
                    Name = wl.Name
                });
            }
            SelectedWlOperator = WLOperators.FirstOrDefault();

        }

        /// <summary>
        /// Passes both the selected ranges and their expanded numbers to the dialog; data is
        /// reloaded only when the dialog closes with OK.
        /// </summary>
        public async void MoveWhitelabel()
        {
            var res = await _dialog.ShowMoveWLDialog(SelectedNumberRanges, SelectedIndividualNumbers);
            if (res.Response == System.Windows.Forms.DialogResult.OK)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Re-translates the view and rebuilds the statuses so their display names follow the new
        /// language, keeping the selected status by code.
        /// </summary>
        public override void Handle(LanguageChanged message)
        {
            TranslateView.TranslateNow();
            GetStatuses();
        }

        /// <summary>
        /// The company id stored here drives the company filter and is handed to the reserve
        /// dialog.
        /// </summary>
        public override void Handle(LoadCompletedEvent message)
        {
            CompanyId = message.CurrentCompanyId;
        }

        /// <summary>
        /// Each event flips the flag, so two events return it to its previous state.
        /// </summary>
        public override void Handle(ShowRowCountEvent message)
        {
            ShowRowCount = !ShowRowCount;
        }

        /// <summary>
        /// Counts individual numbers rather than grid rows, and does nothing while either list is
        /// null. One selected row spanning 100–104, with all five numbers loaded, shows 5.
        /// </summary>
        public override void SetRowCountText()
        {
            if (FilteredTranslatableRanges != null && SelectedIndividualNumbers != null)
            {
                SelectedRowCountText = $"Antal valgte rækker: {SelectedIndividualNumbers.Count}.";
            }
        }

        /// <summary>
        /// Gives the dialog the current selection, the full loaded list, the company and the
        /// whitelabel operator id, and reloads only on OK.
        /// </summary>
        public async void ShowReserveDialog()
        {
            var res = await _dialog.ShowReserveDialog(SelectedIndividualNumbers, IndividualNumbers, CompanyId, WloperatorId);
            if (res.Response == System.Windows.Forms.DialogResult.OK)
            {
                Refresh();
            }
        }

        /// <summary>
        /// On success a message is shown and the data reloaded; on failure the client's errors are
        /// grouped under the given message and nothing is reloaded.
        /// </summary>
        public async void WithholdNumbers()
        {
            var res = await numberClient.WithholdNumbers(SelectedIndividualNumbers);
            if (res.Success)
            {
                MessageBox.Show("Numre successfuldt tilbageholdt", "Success", System.Windows.MessageBoxButton.OK);
                Refresh();
            }
            else
            {
                HandleAndShowErrors(res.Errors, "Numre kunne ikke tilbageholdes");
            }
        }

        /// <summary>
        /// Same success and failure flow as WithholdNumbers, using the release call.
        /// </summary>
        public async void ReleaseNumbers()
        {
            var res = await numberClient.ReleaseNumbers(SelectedIndividualNumbers);
            if (res.Success)
            {
                MessageBox.Show("Numre frigivet", "Success", System.Windows.MessageBoxButton.OK);
                Refresh();
            }
            else
            {
                HandleAndShowErrors(res.Errors, "Numre kunne ikke frigives");
            }
        }

        /// <summary>
        /// Same flow again, using the release call for aging numbers.
        /// </summary>
        public async void ReleaseAgingNumbers()
        {
            var res = await numberClient.ReleaseAgingNumbers(SelectedIndividualNumbers);
            if (res.Success)
            {
                MessageBox.Show("Numre frigivet", "Success", System.Windows.MessageBoxButton.OK);
                Refresh();
            }
            else
            {
                HandleAndShowErrors(res.Errors, "Numre kunne ikke frigives");
            }
        }

        /// <summary>
        /// Reclassifies the selected numbers; the reload on success moves changed numbers into or
        /// out of the current status view.
        /// </summary>
        public async void UpdateNumbersToSmartwatch()
        {
            var res = await numberClient.UpdateNumbersToSmartwatch(SelectedIndividualNumbers);
            if (res.Success)
            {
                MessageBox.Show("Nummerklassifikation opdateret til Smartwatch");
                Refresh();
            }
            else
            {
                HandleAndShowErrors(res.Errors, "Numre kunne ikke opdateres");
            }
        }

        /// <summary>
        /// Counterpart of UpdateNumbersToSmartwatch, setting the classification back to Standard.
        /// </summary>
        public async void UpdateNumbersToStandard()
        {
            var res = await numberClient.UpdateNumbersToStandard(SelectedIndividualNumbers);
            if (res.Success)
            {
                MessageBox.Show("Nummerklassifikation opdateret til Standard");
                Refresh();
            }
            else
            {
                HandleAndShowErrors(res.Errors, "Numre kunne ikke opdateres");
            }
        }

        /// <summary>
        /// Filters by operator only, so any company filter is dropped. The finally block clears the
        /// busy indicator even if filtering throws.
        /// </summary>
        public void Sort()
        {
            ShowBusyIndicator = true;
            try
            {
                FilteredTranslatableRanges = TranslatableRanges.Where(x => x.Range.NetworkOperator == (NetworkOperator)SelectedOperator.OperatorId).ToList();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// The flag chooses which RangesConverter method groups IndividualNumbers into rows; either
        /// way the result is then narrowed to the selected operator.
        /// </summary>
        public void ToggleShowAsRanges()
        {
            if (ShowAsRanges)
            {
                TranslatableRanges = RangesConverter.GetSequences(IndividualNumbers);
                FilteredTranslatableRanges = TranslatableRanges.Where(x => x.Range.NetworkOperator == (NetworkOperator)SelectedOperator.OperatorId).ToList();
            }
            else
            {
                TranslatableRanges = RangesConverter.MapToRanges(IndividualNumbers);
                FilteredTranslatableRanges = TranslatableRanges.Where(x => x.Range.NetworkOperator == (NetworkOperator)SelectedOperator.OperatorId).ToList();
            }
        }

        /// <summary>
        /// Rows whose range has no company are excluded whenever the company filter is on, since
        /// their Company.ID cannot be compared.
        /// </summary>
        public void SetShowOnlyCurrentCompany()
        {
            if (ShowOnlyCurrentCompany)
            {
                FilteredTranslatableRanges = TranslatableRanges.Where(x => x.Range.NetworkOperator == (NetworkOperator)SelectedOperator.OperatorId && x.Range.Company != null && x.Range.Company.ID == CompanyId).ToList();
            }
            else
            {
                FilteredTranslatableRanges = TranslatableRanges.Where(x => x.Range.NetworkOperator == (NetworkOperator)SelectedOperator.OperatorId).ToList();
            }
        }

        /// <summary>
        /// The status is matched by reference, so it relies on GetStatuses having reselected an
        /// instance from the current list. The finally block re-raises SearchText and clears the
        /// busy indicator whether or not the fetch succeeded.
        /// </summary>
        public override async void Refresh()
        {
            ShowBusyIndicator = true;
            try
            {
                if(SelectedStatus != null)
                {
                    await GetNumberRangesNew(Statuses.Where(s => s == SelectedStatus).SingleOrDefault().Code);
                }
            }
            finally
            {
                SearchText = SearchText;
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Maps the code to its status text (1 gives "Available") before calling the client. On
        /// failure the previous numbers are kept, but the rows are still rebuilt from them.
        /// </summary>
        public async Task GetNumberRangesNew(int status)
        {
            string st = Statuses.Where(x => x.Code == status).SingleOrDefault().Status;
            var numberRes = await numberClient.GetNumbers(st, WloperatorId);
            if (numberRes.Success)
            {
                IndividualNumbers = numberRes.Data;
            }
            else
            {
                HandleAndShowErrors(numberRes.Errors, "Numre kunne ikke hentes");
            }
            ToggleShowAsRanges();
        }

        /// <summary>
        /// The code of the current selection is saved first because Clear discards the old
        /// instances.
        /// </summary>
        public void GetStatuses()
        {
            int? pickedStatus = null;
            if(SelectedStatus != null)
            {
                pickedStatus = SelectedStatus.Code;
            }
            
            Statuses.Clear();
            // Five statuses are always added in this order with codes 1, 2, 4, 6 and 10; only the
            // Smartwatch label is not translated.
            Statuses.Add(new NumberStatus
            {
                DisplayName = Translation.GetTranslation("Available"),
                Status = "Available",
                Code = 1
            });
            Statuses.Add(new NumberStatus
            {
                DisplayName = Translation.GetTranslation("Reserved"),
                Status = "Reserved",
                Code = 2
            });
            Statuses.Add(new NumberStatus
            {
                DisplayName = Translation.GetTranslation("Aging"),
                Status = "Aging",
                Code = 4
            });
            Statuses.Add(new NumberStatus
            {
                DisplayName = Translation.GetTranslation("Withheld"),
                Status = "Withheld",
                Code = 6
            });
            Statuses.Add(new NumberStatus
            {
                DisplayName = "Smartwatch",
                Status = "Smart",
                Code = 10
            }); ;
            // Reselects the saved code from the new instances so reference comparisons in Refresh
            // keep working after a rebuild.
            if (pickedStatus != null)
            {
                SelectedStatus = Statuses.Where(x => x.Code == pickedStatus).SingleOrDefault();
            }
        }

        /// <summary>
        /// Order matters: statuses must exist before the fetch can map code 1 to "Available", and
        /// GetWLOperators runs first so CrossWL is known. The row text is read after the fetch,
        /// when the filtered list exists.
        /// </summary>
        public override async Task LoadData()
        {
            GetStatuses();
            selectedStatus = Statuses.Where(s => s.Status == "Available").SingleOrDefault();
            await GetWLOperators();
            await GetNumberRangesNew(1);
            SearchedRowCountText = $"Antal rækker: {FilteredTranslatableRanges.Count}.";
            ShowAsRanges = false;
        }

        /// <summary>
        /// Each selected grid row is treated as a TranslatableRange. Every loaded number whose
        /// MSISDN lies inclusively inside it is added, so a row 100–102 with all three numbers
        /// loaded adds three numbers and one range.
        /// </summary>
        public void SelectionChanged(FrameworkElement element)
        {
            SelectedIndividualNumbers.Clear();
            SelectedNumberRanges.Clear();
            foreach (var number in (element as RadGridView).SelectedItems)
            {


                SelectedIndividualNumbers.AddRange(IndividualNumbers.Where(x => x.MSISDN >= (number as TranslatableRange).Range.RangeFrom && x.MSISDN <= (number as TranslatableRange).Range.RangeTo));
                SelectedNumberRanges.Add((number as TranslatableRange).Range);
                
            }
            SetRowCountText();
        }

        /// <summary>
        /// All errors are gathered under one dictionary key, the given message, each converted from
        /// its code and text. An empty error list still produces an entry with no errors.
        /// </summary>
        public void HandleAndShowErrors(List<ErrorDTO> errors, string message)
        {
            Dictionary<string, List<Error>> errordict = new Dictionary<string, List<Error>>();
            List<Error> list1 = new List<Error>();
            foreach (var error in errors)
            {
                list1.Add(new Error(error.Code.ToString(), error.Message));

            }
            errordict.Add(message, list1);
            dialogHandler.ShowErrors(errordict);

        }

    }
}
