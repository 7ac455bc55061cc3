/*
 * A WPF screen model that lists sales phone numbers by status and network operator and lets the
 * user reserve or release them. LoadData builds the operator and status lists, picks the first of
 * each and then calls GetNumbers. GetNumbers fetches the numbers for the chosen status and keeps
 * the full list in IndividualNumbers. From that list it derives two operator-filtered views:
 * FilteredNumbers holds single numbers and FilteredTranslatableRanges holds grouped ranges. Grid
 * selections are ranges, which SyncSelectedNumbers expands back into single numbers. Those numbers
 * in SelectedNumbers are what the reserve and release actions send, and a successful action
 * reloads everything.
 */
using Telerik.Windows.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using ApiClients.NumberCentralAPI;
using Caliburn.Micro;
using CommonDTO;
using Events;
using Microsoft.Extensions.Configuration;
using NumberCentral;
using NumberCentral.Contracts.DTO;
using NumberCentral.HelperMethods;
using NumberCentral.Dialogs;
using NumberCentral.Dialogs.DialogResults;
using NumberCentral.Contracts.Enums;
using Translations;
using WpfControls;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using System.Windows;
using Telerik.Windows.Controls;

namespace NumberCentral.ViewModels
{
    public class SalesNumberOverviewViewModel : CommonListViewModel, IHandle<ShowRowCountEvent>
    {
        private readonly INumberCentralClient numberClient;
        private readonly INumberCentralDialog _dialog;
        private readonly IDialogHandler dialogHandler;
        /// <summary>
        /// Grouped view of IndividualNumbers across all operators. It stays null until GetNumbers
        /// first succeeds.
        /// </summary>
        private List<NumbersOverviewViewModel.TranslatableRange> translatableranges;
        private List<NumbersOverviewViewModel.TranslatableRange> filteredTranslatableRanges;
        private ObservableCollection<NumbersOverviewViewModel.NumberStatus> statuses;
        private List<NumberDTO> individualNumbers;
        private List<NumberDTO> filteredNumbers;
        /// <summary>
        /// Holds the single numbers that fall inside the grid's selected ranges, not the range
        /// objects themselves.
        /// </summary>
        private List<NumberDTO> selectedNumbers;
        private List<Operator> networkOperators;
        private string selectedRowCountText;
        private string searchText;
        private bool showAsRanges;
        private Operator selectedOperator;
        private NumbersOverviewViewModel.NumberStatus selectedStatus;

        /// <summary>
        /// The lists are created empty here so that SetRowCountText and SyncSelectedNumbers find
        /// non-null collections before LoadData has fetched anything.
        /// </summary>
        public SalesNumberOverviewViewModel(INumberCentralDialog dialog, INumberCentralClient numberClient, IConfiguration configuration, IEventAggregator eventAggregator, IDialogHandler dialogHandler) : base(configuration, eventAggregator)
        {
            this.numberClient = numberClient;
            _dialog = dialog;
            this.dialogHandler = dialogHandler;
            NetworkOperators = new List<Operator>();
            IndividualNumbers = new List<NumberDTO>();
            FilteredNumbers = new List<NumberDTO>();
            SelectedNumbers = new List<NumberDTO>();
            Statuses = new ObservableCollection<NumbersOverviewViewModel.NumberStatus>();
        }

        /// <summary>
        /// Each event flips ShowRowCount, so two events in a row restore the original setting. The
        /// text is then recomputed.
        /// </summary>
        public override void Handle(ShowRowCountEvent message)
        {
            ShowRowCount = !ShowRowCount;
            SetRowCountText();
        }

        /// <summary>
        /// Counts FilteredNumbers, the single numbers of the current operator rather than the
        /// ranges shown, plus SelectedNumbers. If either list is null, the texts are left
        /// unchanged.
        /// </summary>
        public override void SetRowCountText() 
        {
            if (FilteredNumbers != null && SelectedNumbers != null)
            {
                RowCountText = $"Antal rækker: {FilteredNumbers.Count}.";
                SelectedRowCountText = $"Antal valgte rækker: {SelectedNumbers.Count}.";
            }
        }

        public void SyncSelectedNumbers(FrameworkElement element)
        {
            SelectedNumbers.Clear();
            
            // Grid rows are bound to TranslatableRange items, so each selected row stands for a
            // whole span of numbers.
            var selectedItems = (element as RadGridView).SelectedItems.Cast<NumbersOverviewViewModel.TranslatableRange>().ToList();

            foreach (var number in selectedItems)
            {
                // The bounds are inclusive and the search runs over IndividualNumbers. For
                // example, a selected range from 4510 to 4512 adds every fetched number among
                // 4510, 4511 and 4512.
                SelectedNumbers.AddRange(IndividualNumbers.Where(x => x.MSISDN >= number.Range.RangeFrom && x.MSISDN <= number.Range.RangeTo));
            }
            SetRowCountText();
        }

        public override void Refresh()
        {
            // Assigning the property to itself raises its change notification, so anything bound
            // to the search text applies it again before the base refresh.
            SearchText = SearchText;
            base.Refresh();
        }

        public async void ShowReserveDialog()
        {
            var reserveRes = await _dialog.ShowSalesReserveDialog(SelectedNumbers, WloperatorId, CompanyId);
            // A reload happens only when the dialog result carries a reserved-number list.
            // Otherwise the current lists stay as they are.
            if (reserveRes.Data.ReservedNumbers != null)
            {
                await GetNumbers();
            }
        }
        public async void ReleaseNumbers()
        {
            // Sends the expanded selection from SelectedNumbers. On success it shows a
            // confirmation and refetches, so released numbers drop out of the current status view.
            ResponseDTO<List<NumberDTO>> res = await numberClient.ReleaseNumbers(SelectedNumbers);
            if (res.Success)
            {
                MessageBox.Show("Numre frigivet", "Success", MessageBoxButton.OK);
                await GetNumbers();
            }
            else
            {
                HandleAndShowErrors(res.Errors, "Numre kunne ikke frigives");
            }
        }

        public async Task GetNumbers()
        {
            // The status string and WloperatorId narrow the request on the server. The company
            // filter below is applied on the client.
            var res = await numberClient.GetNumbers(SelectedStatus?.Status, WloperatorId);


            if (res.Success)
            {
                    IndividualNumbers = res.Data;
                    // Code 2 is the Reserved status set in GetStatuses. Reserved numbers are
                    // narrowed to those whose Company matches CompanyId, and numbers without a
                    // company are dropped.
                    if(SelectedStatus.Code == 2)
                    {
                        IndividualNumbers = IndividualNumbers.Where(x => x.Company != null && x.Company.ID == CompanyId).ToList();
                    }

                    FilteredNumbers = IndividualNumbers.Where(x => (int)x.NetworkOperator == SelectedOperator.OperatorID).ToList();
                    // Ranges are always rebuilt here with MapToRanges, whatever the ShowAsRanges
                    // setting. Assigning FilteredTranslatableRanges on the next line also
                    // refreshes the row-count text through its setter.
                    TranslatableRanges = RangesConverter.MapToRanges(IndividualNumbers);
                    FilteredTranslatableRanges = TranslatableRanges.Where(x => (int)x.Range.NetworkOperator == SelectedOperator.OperatorID).ToList();

            }
            else
            {
                HandleAndShowErrors(res.Errors, "Could not get available numbers");
            }
        }

        /// <summary>
        /// Reapplies the operator filter to the data already loaded, without a server call.
        /// Operator IDs are compared with the integer value of the NetworkOperator enum.
        /// </summary>
        public void Sort()
        {
            if (IndividualNumbers != null)
            {
                    FilteredNumbers = IndividualNumbers.Where(x => (int)x.NetworkOperator == SelectedOperator.OperatorID).ToList();
                    FilteredTranslatableRanges = TranslatableRanges.Where(x => (int)x.Range.NetworkOperator == SelectedOperator.OperatorID).ToList();
            }
        }

        public override async Task LoadData()
        {
            NetworkOperators.Clear();
            // Each NetworkOperator enum value becomes one selectable operator whose ID is the
            // enum's integer value. This is what lets the filters compare them directly.
            var types = Enum.GetValues(typeof(NetworkOperator)).Cast<NetworkOperator>().ToList();
            foreach (var type in types)
            {
                var code = (int)type;
                var name = type.ToString();
                if (name == "Unknown") continue;

                NetworkOperators.Add(new Operator { OperatorID = code, OperatorName = name });
            }

            // The order matters: GetNumbers reads SelectedStatus and SelectedOperator, so both
            // must be set before the fetch.
            GetStatuses();
            SelectedOperator = NetworkOperators.FirstOrDefault();
            await GetNumbers();
            SetRowCountText();
        }

        /// <summary>
        /// All errors are collected under one dictionary key, the given message, so the handler
        /// receives a single group. An empty error list still produces that group with no entries.
        /// </summary>
        public void HandleAndShowErrors(List<ErrorDTO> errors, string message)
        {
            Dictionary<string, List<Error>> errs = new Dictionary<string, List<Error>>();
            List<Error> errList = new List<Error>();
            foreach (var error in errors)
            {
                errList.Add(new Error(error.Code.ToString(), error.Message));
            }
            errs.Add(message, errList);
            dialogHandler.ShowErrors(errs);
        }

        public void ToggleShowAsRanges()
        {
            // When ShowAsRanges is true the numbers are grouped with GetSequences, and otherwise
            // with MapToRanges. Both run over all IndividualNumbers and are then filtered by
            // operator.
            if(ShowAsRanges)
            {
                TranslatableRanges = RangesConverter.GetSequences(IndividualNumbers);
                FilteredTranslatableRanges = TranslatableRanges.Where(x => (int)x.Range.NetworkOperator == SelectedOperator.OperatorID).ToList();
            }
            else
            {
                TranslatableRanges = RangesConverter.MapToRanges(IndividualNumbers);
                FilteredTranslatableRanges = TranslatableRanges.Where(x => (int)x.Range.NetworkOperator == SelectedOperator.OperatorID).ToList();
            }
        }

        /// <summary>
        /// The two statuses get codes 1 and 2, and code 2 is what GetNumbers checks for the company
        /// filter. Available comes first, so it is the default selection.
        /// </summary>
        public void GetStatuses()
        {
            Statuses.Clear();
            Statuses.Add(new NumbersOverviewViewModel.NumberStatus() { DisplayName = Translation.GetTranslation("Available"), Status = "Available", Code = 1 });
            Statuses.Add(new NumbersOverviewViewModel.NumberStatus() { DisplayName = Translation.GetTranslation("Reserved"), Status = "Reserved", Code = 2});
            SelectedStatus = Statuses.FirstOrDefault();
        }

        /// <summary>
        /// The busy indicator is shown around the fetch. The finally block clears it even when
        /// GetNumbers throws, and it also re-raises the search-text notification so the new data is
        /// searched again.
        /// </summary>
        public async void StatusChanged()
        {
            ShowBusyIndicator = true;
            try
            {
                    await GetNumbers();
            }
            finally
            {
                SearchText = SearchText;
                ShowBusyIndicator = false;
            }
        }

        #region Properties

        /// <summary>
        /// The setter only stores the value and notifies. Filtering by search text happens in
        /// whatever is bound to it, which is why re-assigning the same value is enough to reapply
        /// it.
        /// </summary>
        public override string SearchText
        {
            get
            {
                return searchText;
            }
            set
            {
                searchText = value;
                NotifyOfPropertyChange(() => SearchText);
            }
        }
        public Operator SelectedOperator
        {
            get
            {
                return selectedOperator;
            }
            set
            {
                selectedOperator = value;
                NotifyOfPropertyChange(() => SelectedOperator);
            }
        }

        /// <summary>
        /// Filled in place by LoadData, which clears the list first so that repeated loads do not
        /// duplicate operators.
        /// </summary>
        public List<Operator> NetworkOperators
        {
            get
            {
                return networkOperators;
            }
            set
            {
                networkOperators = value;
                NotifyOfPropertyChange(() => NetworkOperators);
            }
        }

        public List<NumberDTO> SelectedNumbers
        {
            get
            {
                return selectedNumbers;
            }
            set
            {
                selectedNumbers = value;
                NotifyOfPropertyChange(() => SelectedNumbers);
            }
        }

        public List<NumberDTO> FilteredNumbers
        {
            get
            {
                return filteredNumbers;
            }
            set
            {
                filteredNumbers = value;
                NotifyOfPropertyChange(() => FilteredNumbers);
            }
        }

        public List<NumberDTO> IndividualNumbers
        {
            get
            {
                return individualNumbers;
            }
            set
            {
                individualNumbers = value;
                NotifyOfPropertyChange(() => IndividualNumbers);
            }
        }

        public string SelectedRowCountText
        {
            get
            {
                return selectedRowCountText;
            }
            set
            {
                selectedRowCountText = value;
                NotifyOfPropertyChange(() => SelectedRowCountText);
            }
        }

        public List<NumbersOverviewViewModel.TranslatableRange> TranslatableRanges
        {
            get
            {
                return translatableranges;
            }
            set
            {
                translatableranges = value;
                NotifyOfPropertyChange(() => TranslatableRanges);
            }
        }

        /// <summary>
        /// The setter also updates the row-count text, so every reload, operator change or range
        /// toggle keeps the counts current.
        /// </summary>
        public List<NumbersOverviewViewModel.TranslatableRange> FilteredTranslatableRanges
        {
            get
            {
                return filteredTranslatableRanges;
            }
            set
            {
                filteredTranslatableRanges = value;
                NotifyOfPropertyChange(() => FilteredTranslatableRanges);
                SetRowCountText();
            }
        }

        public bool ShowAsRanges
        {
            get
            {
                return showAsRanges;
            }
            set
            {
                showAsRanges = value;
                NotifyOfPropertyChange(() => ShowAsRanges);
            }
        }

        /// <summary>
        /// Read-only label text, translated on every read.
        /// </summary>
        public string RangesLabel
        {
            get
            {
                return Translation.GetTranslation("Show as ranges");
            }
        }

        public ObservableCollection<NumbersOverviewViewModel.NumberStatus> Statuses
        {
            get
            {
                return statuses;
            }
            set
            {
                statuses = value;
                NotifyOfPropertyChange(() => Statuses);
            }
        }
        public NumbersOverviewViewModel.NumberStatus SelectedStatus
        {
            get
            {
                return selectedStatus;
            }
            set
            {
                selectedStatus = value;
                NotifyOfPropertyChange(() => SelectedStatus);
            }
        }

        #endregion

        /// <summary>
        /// Pairs a NetworkOperator enum value, stored as its integer, with the enum name for
        /// display in the operator selector.
        /// </summary>
        public class Operator
        {
            public int OperatorID { get; set; }
            public string OperatorName { get; set; }
        }
    }
}
