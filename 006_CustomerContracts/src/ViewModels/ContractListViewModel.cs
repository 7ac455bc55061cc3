/*
 * Loads an operator's customer contracts and adds to each one its company name, its financing
 * partner name and the contract numbers it redeems or is redeemed by. The result is shown as an
 * observable list bound to a Telerik grid. LoadData fetches companies, financing partners and
 * contracts, keeps the full result in allContracts, then calls FilterContracts, which rebuilds
 * Contracts from that list using the column filters. Handlers for events from the event aggregator
 * trigger reloads, set the status search, and toggle grid options, theme, export and translation.
 * SetExtensionDate and SetClosedDate ask for a date for SelectedContract, send it to the contract
 * service and change the local contract only when the call succeeds. DeltaLine is a plain holder
 * for paired rating and invoice values.
 */
using ApiClients.CompanyAPI;
using AutoMapper.Internal;
using Caliburn.Micro;
using CommonDTO;
using CustomerContracts.Contracts.Enums;
using CustomerContracts.Model;
using CustomerContracts.Services;
using ErpService.Contracts.DTO;
using Events;
using Microsoft.Extensions.Configuration;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Controls.GridView;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WpfControls.Helpers;
using WpfControls;
using Translations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.ComponentModel;
using DialogResult = System.Windows.Forms.DialogResult;

namespace CustomerContracts.ViewModels
{
    public class ContractListViewModel : CommonListViewModel
    {
        private readonly ICustomerContractsService contracService;
        private readonly IFinancingPartnerService financingPartnerService;
        private readonly IEventAggregator eventAggregator;
        private readonly IERPCompanyClient companyClient;
        private readonly IContractDialog contractDialog;
        private readonly IDialogHandler dialogHandler;
        /// <summary>
        /// When true, LoadData sends a null company to GetAllContracts so contracts of every
        /// company are loaded; otherwise CompanyId is used.
        /// </summary>
        private bool showAll;
        /// <summary>
        /// A null value sends no status restriction to GetAllContracts.
        /// </summary>
        private ContractStatus? searchStatus;
        private Contract selectedContract;
        private bool updatingData;
        private string summaryTitle;
        private bool showSummary;
        /// <summary>
        /// Maps a column name to its selected values; FilterContracts acts only on the
        /// "ContractStatus" key.
        /// </summary>
        private Dictionary<string, List<string>> filters = new Dictionary<string, List<string>>();

        /// <summary>
        /// Unfiltered result of the last successful LoadData. FilterContracts always starts from
        /// this list, so a new filter never narrows an already filtered view.
        /// </summary>
        private List<Contract> allContracts = new List<Contract>();
        private ObservableCollection<Contract> contracts = new ObservableCollection<Contract>();
        private List<Contract> selectedContracts = new List<Contract>();
        private List<FinancingPartner> financingPartners = new List<FinancingPartner>();
        private List<ContractSummary> summaries = new List<ContractSummary>();


        public ContractListViewModel(
            ICustomerContractsService contracService,
            IFinancingPartnerService financingPartnerService,
            IEventAggregator eventAggregator,
            IConfiguration configuration,
            IERPCompanyClient companyClient,
            IContractDialog contractDialog,
            IDialogHandler dialogHandler) : base(configuration, eventAggregator)
        {
            this.contracService = contracService;
            this.financingPartnerService = financingPartnerService;
            this.eventAggregator = eventAggregator;
            this.companyClient = companyClient;
            this.contractDialog = contractDialog;
            this.dialogHandler = dialogHandler;
 
            // Without this subscription none of the Handle methods below would receive published
            // events.
            this.eventAggregator.Subscribe(this);
        }

        /// <summary>
        /// The setter raises no change notification; the value is only read when LoadData runs.
        /// </summary>
        public bool ShowAll
        {
            get
            {
                return showAll;
            }
            set
            {
                showAll = value;
            }
        }

        /// <summary>
        /// The setter raises no change notification, so a new status has no effect until LoadData
        /// runs again.
        /// </summary>
        public ContractStatus? SearchStatus
        {
            get
            {
                return searchStatus;
            }
            set
            {
                searchStatus = value;
            }
        }

        public override async Task LoadData()
        {
            try
            {
                // Set before any await so the view shows loading at once; the finally block clears
                // it on success, early return or exception.
                UpdatingData = true;
                Contracts.Clear();
                // Companies are fetched only to resolve CompanyName below; an exception here
                // propagates after the finally block runs.
                var companies = await companyClient.GetCompanies(WloperatorId, true);

                var financingResponse = await financingPartnerService.GetFinancingPartners(WloperatorId);
                // If the call fails, FinancingPartners keeps the list from the previous load and
                // no error is shown.
                if (financingResponse.Success)
                {
                    FinancingPartners = financingResponse.Data;
                }

                List<Contract> contracts = new List<Contract>();
                int? companySearch = CompanyId;
                if (ShowAll)
                    companySearch = null;

                var response = await contracService.GetAllContracts(WloperatorId, companySearch, SearchStatus);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors("Load Data", response.Errors);
                    return;
                }

                contracts = response.Data;

                contracts.ForEach(contract =>
                {
                    // Where never returns null, so only FirstOrDefault can yield null; a contract
                    // whose company is not in the list gets a null name.
                    contract.CompanyName = companies.Where(x => x.ID == contract.CompanyId)?.FirstOrDefault()?.Name;
                    // No partner id gives an empty string, while an id not found among
                    // FinancingPartners gives null.
                    contract.FinancingPartner = contract.FinancingPartnerId.HasValue ? FinancingPartners.Where(x => x.Id == contract.FinancingPartnerId.Value)?.FirstOrDefault()?.DisplayName : "";

                    // Collects the numbers of contracts that redeem this one. For example, if
                    // contract "K-7" holds a redeem with OldContractId equal to this contract's
                    // Id, this contract's RedeemedBy becomes "K-7". Every contract scans all
                    // others, so the cost grows with the square of the list size.
                    string redeemedBy = "";

                    foreach (Contract otherContract in contracts)
                    {
                        if (contract.Id == otherContract.Id)
                            continue;

                        if(otherContract.ContractRedeems.Any())
                        {
                            var rd = otherContract.ContractRedeems.Where(x => x.OldContractId == contract.Id).ToList();
                            rd.ForEach(x =>
                            {
                                var contractNumber = contracts.Where(c => c.Id == x.ContractId)?.FirstOrDefault()?.ContractNumber;
                                // A contract number not found in the loaded list is not skipped
                                // here, unlike in Redeeming below; a null first entry is replaced
                                // by the next one.
                                if (String.IsNullOrEmpty(redeemedBy))
                                {
                                    redeemedBy = contractNumber;
                                }
                                else
                                {                                    
                                    redeemedBy = redeemedBy + ", " + contractNumber;
                                }
                            });
                        }
                    }

                    // Collects the numbers of the old contracts this contract redeems. Old
                    // contracts outside the loaded list are skipped, so when ShowAll is false,
                    // references to other companies' contracts do not appear.
                    string redeeming = "";

                    foreach (CustomerContractRedeem redeem in contract.ContractRedeems)
                    {
                        string contractNumber = contracts.Where(x => x.Id == redeem.OldContractId).Select(x => x.ContractNumber).FirstOrDefault();
                        if (String.IsNullOrEmpty(contractNumber))
                            continue;

                        if(String.IsNullOrEmpty(redeeming))
                        {
                            redeeming = contractNumber;
                        }
                        else
                        {
                            redeeming = redeeming + ", " + contractNumber;
                        }
                    }

                    contract.Redeeming = redeeming;
                    contract.RedeemedBy = redeemedBy;
                });

                // Must be assigned before FilterContracts, which reads only allContracts.
                allContracts = contracts;
                // This assignment is replaced straight away by FilterContracts, but it makes the
                // unfiltered list visible if filtering throws.
                Contracts = new ObservableCollection<Contract>(contracts);
                ShowSummary = false;
                FilterContracts();
            }
            finally
            {
                UpdatingData = false;
            }
        }

        /// <summary>
        /// Notifies only when a different collection instance is assigned; the code replaces the
        /// collection rather than changing its items, apart from the Clear in LoadData.
        /// </summary>
        public ObservableCollection<Contract> Contracts
        {
            get { return contracts; }
            set
            {
                if (contracts == value)
                    return;

                contracts = value;
                NotifyOfPropertyChange(() => Contracts);
            }
        }

        public Contract SelectedContract
        {
            get { return selectedContract; }
            set
            {
                if (selectedContract == value)
                    return;

                selectedContract = value;
                NotifyOfPropertyChange(() => SelectedContract);
            }
        }

        /// <summary>
        /// Each new selection list also refreshes the row count text.
        /// </summary>
        public List<Contract> SelectedContracts
        {
            get { return selectedContracts; }
            set
            {
                if (selectedContracts == value)
                    return;

                selectedContracts = value;
                NotifyOfPropertyChange(() => SelectedContracts);
                SetRowCountText();
            }
        }

        public List<FinancingPartner> FinancingPartners
        {
            get { return financingPartners; }
            set
            {
                if (financingPartners == value)
                    return;

                financingPartners = value;
                NotifyOfPropertyChange(() => FinancingPartners);
            }
        }

        public bool UpdatingData
        {
            get { return updatingData; }
            set
            {
                if (updatingData == value)
                    return;

                updatingData = value;
                NotifyOfPropertyChange(() => UpdatingData);
            }
        }

        /// <summary>
        /// Assigning the same dictionary instance after changing its contents returns early and
        /// does not filter again.
        /// </summary>
        public override Dictionary<string, List<string>> Filters
        {
            get { return filters; }
            set
            {
                if (filters == value)
                    return;

                filters = value;
                NotifyOfPropertyChange(() => Filters);
                FilterContracts();
            }
        }

        public List<ContractSummary> Summaries
        {
            get { return summaries; }
            set
            {
                if (summaries == value)
                    return;

                summaries = value;
                NotifyOfPropertyChange(() => Summaries);
            }
        }

        public string SummaryTitle
        {
            get { return summaryTitle; }
            set
            {
                if (summaryTitle == value)
                    return;

                summaryTitle = value;
                NotifyOfPropertyChange(() => SummaryTitle);
            }
        }

        public bool ShowSummary
        {
            get { return showSummary; }
            set
            {
                if (showSummary == value)
                    return;

                showSummary = value;
                NotifyOfPropertyChange(() => ShowSummary);
            }
        }
        public override void ViewLoaded()
        {
            TranslateView.TranslateNow();
            SetSummaryTitle();
        }

        public override void SetRowCountText()
        {
            // Two lines, the selected count followed by the visible count; the labels are fixed
            // text and are not passed through Translation.
            var rowText = $"Valgt: {SelectedContracts.Count()}{Environment.NewLine}I alt: {Contracts.Count()}";
            RowCountText = rowText;
        }

        private void SetSummaryTitle()
        {
            SummaryTitle = Translation.GetTranslation("Product Summary");
        }

        /// <summary>
        /// async void, so the caller cannot observe exceptions; a null contract throws when OrderId
        /// is read.
        /// </summary>
        public async void RowDoubleClick(Contract contract)
        {
            await OpenContractOrder(contract.OrderId);
        }
        /// <summary>
        /// Opening the order is left to whichever subscriber handles OpenOrderEvent; this view
        /// model only publishes it on the UI thread.
        /// </summary>
        private async Task OpenContractOrder(int orderId)
        {
            await eventAggregator.PublishOnUIThreadAsync(new OpenOrderEvent(orderId));
        }

        public override void Handle(TableSearchEvent message)
        {
            SearchText = message.SearchText;
        }

        private void FilterContracts()
        {
            var filterContracts = new List<Contract>();
            // No filter keys, or keys whose value lists are all empty, show every loaded contract.
            if (!Filters.Any() || !Filters.Any(x => x.Value.Count != 0))
            {
                Contracts = new ObservableCollection<Contract>(allContracts);
            }
            else
            {
                foreach (var filter in Filters)
                {
                    // An empty status list means all statuses: every contract is added and no
                    // further keys are processed. Keys other than ContractStatus add nothing, so
                    // values only in other keys give an empty list.
                    if (filter.Key == "ContractStatus" && filter.Value.Any() == false)
                    {
                        filterContracts.AddRange(allContracts);
                        break;
                    }
                    foreach (var item in filter.Value)
                    {
                        if (filter.Key == "ContractStatus")
                        {
                            // Values that start with a non-letter lose their first and last
                            // character, so "'Name'" becomes "Name". Each value must be non-empty,
                            // and at least two characters long when it starts with a non-letter,
                            // or indexing throws.
                            string itemname = char.IsLetter(item[0]) ? item : item.Substring(1, item.Length - 2);
                            bool couldParse = Enum.TryParse(itemname, true, out ContractStatus contractStatusFilter);
                            // Matches from several values are appended, so a status listed twice
                            // shows its contracts twice; a value that does not parse adds nothing.
                            filterContracts.AddRange(allContracts.Where(x => couldParse && x.Status == contractStatusFilter).ToList());
                        }
                    }
                }
                Contracts = new ObservableCollection<Contract>(filterContracts);
            }
        }

        public override void Handle(ThemeChangedEvent message)
        {
            // The message's theme name only decides whether to act; the theme applied is read from
            // StyleManager.ApplicationTheme.
            if (!string.IsNullOrWhiteSpace(message.TelerikThemeName))
            {
                var theme = StyleManager.ApplicationTheme;
                if (theme != null && theme != TelerikTheme)
                {
                    TelerikTheme = theme;
                };
            }
        }

        public override void Handle(ShowGroupPanelEvent message)
        {
            // Toggles regardless of the message content, so two events in a row restore the
            // previous state.
            ShowGroupPanel = !ShowGroupPanel;
        }

        public override void Handle(ShowRowCountEvent message)
        {
            ShowRowCount = !ShowRowCount;
        }

        public override void Handle(ExportDataEvent message)
        {
            // Export is skipped silently while no export view is attached.
            if (ExportView != null)
            {
                ExportView.ExportData(message.ExportFormat, message.Grouping);
            }
        }

        public override void Handle(ExpandToggleEvent message)
        {
            // ExpandView is not null-checked, unlike ExportView above.
            ExpandGroups = message.Expand;
            ExpandView.SetExpanded(ExpandGroups);
        }

        private Theme telerikTheme = null;
        public override Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                if (telerikTheme == value)
                    return;

                telerikTheme = value;
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        /// <summary>
        /// Repeats the ViewLoaded steps so the view text and the summary title follow the new
        /// language.
        /// </summary>
        public override void Handle(LanguageChanged message)
        {
            TranslateView.TranslateNow();
            SetSummaryTitle();

        }

        /// <summary>
        /// async void, so exceptions thrown by LoadData are not returned to the publisher.
        /// </summary>
        public override async void Handle(FilteringEvent message)
        {
            if (message.ColumnName == "ShowAllCompanies")
            {
                // Only an exact, case-sensitive "True" among the values turns ShowAll on; a reload
                // follows straight away.
                ShowAll = message.Values.Any(x => x == "True");
                await LoadData();
            }
            else if (message.ColumnName == "ContractStatus")
            {

                // Quotes are stripped before parsing; an unparseable or missing value clears
                // SearchStatus, and the new status takes effect only on the next LoadData.
                var value = message.Values.FirstOrDefault()?.Replace("'", "") ?? "";
                if (Enum.TryParse<ContractStatus>(value, true, out ContractStatus newStatus))
                {
                    SearchStatus = newStatus;
                }
                else
                {
                    SearchStatus = null;
                }
            }
        }

        #region Extension Dates 
        /// <summary>
        /// Does nothing when no contract is selected. The dialog opens on the current extension
        /// date, or on the current UTC time when there is none.
        /// </summary>
        public async Task SetExtensionDate()
        {
            if (SelectedContract == null)
            {
                return;
            }

            var title = Translation.GetTranslation("Set Extension Date");
            var text = Translation.GetTranslation("Set extension date for") + $": {SelectedContract.AgreementNumber}";
            DateTime currentTime = SelectedContract.ExtensionDate ?? DateTime.UtcNow;

            DialogResult<DateTime?> date = contractDialog.ShowSetDateDialog(title, text, currentTime);
            // A null dialog result or any response other than OK counts as cancel, and no service
            // call is made.
            if (date == null || date.Response != DialogResult.OK)
            {
                return;
            }

            try
            {
                // The base busy indicator covers only the service call, and the finally block
                // turns it off even if the call throws.
                base.ShowBusyIndicator = true;

                // date.Data is nullable and is passed as it is, so the service receives null if
                // the dialog returns no date.
                var response = await contracService.SetExtensionDate(SelectedContract.CompanyId, SelectedContract.Id, date.Data);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(title, response.Errors);
                }
                else
                {
                    // The local contract changes only after the service succeeds, so the grid
                    // never shows a date that was not stored.
                    SelectedContract.ExtensionDate = date.Data;
                }
            }
            finally
            {
                base.ShowBusyIndicator = false;
            }
        }
        #endregion

        #region Closed Dates

        /// <summary>
        /// Same flow as SetExtensionDate, but it reads and writes ExpiredDate through
        /// SetExpiredDate, with its own titles.
        /// </summary>
        public async Task SetClosedDate()
        {
            if (SelectedContract == null)
            {
                return;
            }

            var title = Translation.GetTranslation("Set Expired Date");
            var text = Translation.GetTranslation("Set expired date for") + $": {SelectedContract.AgreementNumber}";
            DateTime currentTime = SelectedContract.ExpiredDate ?? DateTime.UtcNow;

            DialogResult<DateTime?> date = contractDialog.ShowSetDateDialog(title, text, currentTime);
            if (date == null || date.Response != DialogResult.OK)
            {
                return;
            }

            try
            {
                base.ShowBusyIndicator = true;

                var response = await contracService.SetExpiredDate(SelectedContract.CompanyId, SelectedContract.Id, date.Data);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(title, response.Errors);
                }
                else
                {
                    // ExpiredDate changes only after the service succeeds; on failure the service
                    // errors are shown under the dialog title.
                    SelectedContract.ExpiredDate = date.Data;
                }
            }
            finally
            {
                base.ShowBusyIndicator = false;
            }
        }

        #endregion
    }

    /// <summary>
    /// Plain data holder with no logic; DeltaPrice is a settable value and is not computed from the
    /// rating and invoice prices.
    /// </summary>
    public class DeltaLine
    {
        public DeltaLine()
        {
        }

        public string EconomicProductNo { get; set; }

        public decimal RatingQuantity { get; set; }
        public decimal InvoiceQuantity { get; set; }
        public decimal RatingPrice { get; set; }
        public decimal InvoicePrice { get; set; }
        public decimal DeltaPrice { get; set; }
    }

}
