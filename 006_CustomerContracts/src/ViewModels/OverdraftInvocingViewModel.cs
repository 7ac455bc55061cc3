/*
 * Drives a WPF screen for one operator's overdraft reports of one month. LoadData fetches the
 * reports for Period, narrows them by the company column filter and by the selected status and
 * type, loads active contracts, and then has FormatReports add company names, contract flags and
 * missing-product errors. Selecting a report fills the line grids and the per-product delta table
 * built by SetDeltaLines. The actions work on Reports or SelectedReports: CreateInvoices queues
 * invoices, SaveData deletes flagged reports, and DownloadPDF and DownloadOverdrafts write files
 * picked in a save dialog. Every filter change reruns LoadData, which replaces the report objects
 * and clears the selection.
 */
using Caliburn.Micro;
using ContractRating.Contracts.Enums;
using CustomerContracts.Contracts.Enums;
using CustomerContracts.Interfaces;
using CustomerContracts.Interfaces.Services;
using CustomerContracts.Model;
using CustomerContracts.Services;
using Economic.ThirdPartyModels.Models;
using ErpService.Contracts.DTO;
using Microsoft.Extensions.Configuration;
using ContractRating.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using ApiClients.WhitelabelAPI;
using ApiClients.EconomicAPI;
using WPFDialogs.Interfaces;
using ApiClients.CompanyAPI;
using System.Windows.Forms;
using System.Globalization;
using WPFDialogs.Presentation;
using Events;
using Translations;
using WhitelabelService.Contracts.DTOs;
using System.Windows;
using System.IO;
using MessageBox = System.Windows.MessageBox;
using ContractStatus = CustomerContracts.Contracts.Enums.ContractStatus;

namespace CustomerContracts.ViewModels
{
    public class OverdraftInvocingViewModel : WpfControls.CommonListViewModel
    {
        private readonly IDialogHandler dialogHandler;
        private readonly IEconomicProductClient economicProductClient;
        private readonly IOverdraftReportService overdraftReportService;
        private readonly IContractDialog contractDialog;
        private readonly IWLOperatorClient wlOperatorClient;
        private readonly IERPCompanyClient companyClient;
        private readonly ICustomerContractsService customerContractsService;

        public OverdraftInvocingViewModel(IConfiguration configuration, IEventAggregator eventAggregator, IDialogHandler dialogHandler, IEconomicProductClient economicProductClient, IOverdraftReportService overdraftReportService, IContractDialog contractDialog, IWLOperatorClient wlOperatorClient, IERPCompanyClient companyClient, ICustomerContractsService customerContractsService) : base(configuration, eventAggregator)
        {
            this.dialogHandler = dialogHandler;
            this.economicProductClient = economicProductClient;
            this.overdraftReportService = overdraftReportService;
            this.contractDialog = contractDialog;
            this.wlOperatorClient = wlOperatorClient;
            this.companyClient = companyClient;
            this.customerContractsService = customerContractsService;
        }

        /// <summary>
        /// Only these overdraft types have a PDF. DownloadPDF rejects any other type before it
        /// calls the service.
        /// </summary>
        private readonly List<OverdraftType> supportedPDFTypes = new() { OverdraftType.Overdraft, OverdraftType.OverdraftHeavyVehicles, OverdraftType.OverdraftTaxies };

        #region Properties
        /// <summary>
        /// Set by the view. ReportSelectionChanged reads it to fill the line grids, and DownloadPDF
        /// needs it to be non-null. LoadData sets it back to null.
        /// </summary>
        private FullReport selectedReport;
        public FullReport SelectedReport
        {
            get => selectedReport; set
            {
                SetProperty(ref selectedReport, value);
                NotifyOfPropertyChange(() => SelectedReport);
            }
        }

        /// <summary>
        /// Holds the service result after the company filter only. Reports is the subset of it that
        /// also passes the status and type filters. Only LoadData writes it.
        /// </summary>
        private List<FullReport> allReports = new();

        /// <summary>
        /// When it is non-empty, CreateInvoices uses it instead of Reports. When it is empty,
        /// DownloadOverdrafts does nothing. LoadData replaces it with an empty list.
        /// </summary>
        private List<FullReport> selectedReports = new();
        public List<FullReport> SelectedReports
        {
            get => selectedReports; set
            {
                SetProperty(ref selectedReports, value);
                NotifyOfPropertyChange(() => SelectedReports);
            }
        }

        /// <summary>
        /// Rebuilt from the selected report's SummedLines on each selection change, and emptied by
        /// LoadData.
        /// </summary>
        private ObservableCollection<GeneratedReportLine> generatedReportLines = new();
        public ObservableCollection<GeneratedReportLine> GeneratedReportLines
        {
            get => generatedReportLines; set
            {
                SetProperty(ref generatedReportLines, value);
                NotifyOfPropertyChange(() => GeneratedReportLines);
            }
        }

        /// <summary>
        /// Rebuilt on selection change together with DeletedInvoiceLines and Deltas. LoadData does
        /// not clear these three, so they keep the last selected report's lines after a reload
        /// until a new report is selected.
        /// </summary>
        private ObservableCollection<InvoiceLine> invoiceLines = new();
        public ObservableCollection<InvoiceLine> InvoiceLines
        {
            get => invoiceLines; set
            {
                SetProperty(ref invoiceLines, value);
                NotifyOfPropertyChange(() => InvoiceLines);
            }
        }

        private ObservableCollection<InvoiceLine> deletedInvoiceLines = new();
        public ObservableCollection<InvoiceLine> DeletedInvoiceLines
        {
            get => deletedInvoiceLines; set
            {
                SetProperty(ref deletedInvoiceLines, value);
                NotifyOfPropertyChange(() => DeletedInvoiceLines);
            }
        }

        private ObservableCollection<DeltaLine> deltas = new();
        public ObservableCollection<DeltaLine> Deltas
        {
            get => deltas; set
            {
                SetProperty(ref deltas, value);
                NotifyOfPropertyChange(() => Deltas);
            }
        }

        private GeneratedReportLine selectedGeneratedReportLine;
        public GeneratedReportLine SelectedGeneratedReportLine
        {
            get => selectedGeneratedReportLine; set
            {
                SetProperty(ref selectedGeneratedReportLine, value);
                NotifyOfPropertyChange(() => SelectedGeneratedReportLine);
            }
        }

        private InvoiceLine selectedInvoiceLine;
        public InvoiceLine SelectedInvoiceLine
        {
            get => selectedInvoiceLine; set
            {
                SetProperty(ref selectedInvoiceLine, value);
                NotifyOfPropertyChange(() => SelectedInvoiceLine);
            }
        }

        private InvoiceLine selectedDeletedInvoiceLine;
        public InvoiceLine SelectedDeletedInvoiceLine
        {
            get => selectedDeletedInvoiceLine; set
            {
                SetProperty(ref selectedDeletedInvoiceLine, value);
                NotifyOfPropertyChange(() => SelectedDeletedInvoiceLine);
            }
        }

        /// <summary>
        /// The collection the view shows and every action works on. It is allReports filtered by
        /// SelectedStatus and SelectedType, where null means any. SaveData removes successfully
        /// deleted reports from it directly.
        /// </summary>
        private ObservableCollection<FullReport> reports = new();
        public ObservableCollection<FullReport> Reports
        {
            get => reports; set
            {
                SetProperty(ref reports, value);
                NotifyOfPropertyChange(() => Reports);
            }
        }

        /// <summary>
        /// Starts at the first day of the current UTC month. The setter does not snap a new value
        /// to day 1; PeriodChanged does that before reloading.
        /// </summary>
        private DateTime period = new(DateTime.UtcNow.Year, DateTime.UtcNow.Month, 1);
        public DateTime Period
        {
            get => period; set
            {
                SetProperty(ref period, value);
                NotifyOfPropertyChange(() => Period);
            }
        }

        /// <summary>
        /// LoadData fills the report counts from Reports. The total counts every report, while the
        /// invoiced and not-invoiced counts each take one status. For example, 5 reports with 2
        /// Invoiced and 2 NotInvoiced give 5, 2 and 2; a report in any other status counts only in
        /// the total.
        /// </summary>
        private int totalReportAmount;
        public int TotalReportAmount
        {
            get => totalReportAmount; set
            {
                SetProperty(ref totalReportAmount, value);
                NotifyOfPropertyChange(() => TotalReportAmount);
            }
        }
        private int reportInvoicedAmount;
        public int ReportInvoicedAmount
        {
            get => reportInvoicedAmount; set
            {
                SetProperty(ref reportInvoicedAmount, value);
                NotifyOfPropertyChange(() => ReportInvoicedAmount);
            }
        }
        private int reportNotInvoicedAmount;
        public int ReportNotInvoicedAmount
        {
            get => reportNotInvoicedAmount; set
            {
                SetProperty(ref reportNotInvoicedAmount, value);
                NotifyOfPropertyChange(() => ReportNotInvoicedAmount);
            }
        }

        /// <summary>
        /// Sum of Total over the Invoiced reports in Reports, rounded to two decimals with
        /// Math.Round's default to-even rule. For example, 10.005 + 4.5 = 14.505 rounds to 14.50.
        /// </summary>
        private decimal totalInvoiced;
        public decimal TotalInvoiced
        {
            get => totalInvoiced; set
            {
                SetProperty(ref totalInvoiced, value);
                NotifyOfPropertyChange(() => TotalInvoiced);
            }
        }

        private decimal totalNotInvoiced;
        public decimal TotalNotInvoiced
        {
            get => totalNotInvoiced; set
            {
                SetProperty(ref totalNotInvoiced, value);
                NotifyOfPropertyChange(() => TotalNotInvoiced);
            }
        }
        /// <summary>
        /// Holds every value of the enum, built once, as the choices for the status filter. A null
        /// SelectedStatus means no status filter.
        /// </summary>
        private List<OverdraftReportStatus> statuses = Enum.GetValues(typeof(OverdraftReportStatus)).Cast<OverdraftReportStatus>().ToList();
        public List<OverdraftReportStatus> Statuses { get { return statuses; } }

        private OverdraftReportStatus? selectedStatus;
        public OverdraftReportStatus? SelectedStatus
        {
            get => selectedStatus; set
            {
                SetProperty(ref selectedStatus, value);
                NotifyOfPropertyChange(() => SelectedStatus);
            }
        }

        /// <summary>
        /// Holds every value of the enum as the choices for the type filter. A null SelectedType
        /// means any type.
        /// </summary>
        private List<OverdraftType> types = Enum.GetValues(typeof(OverdraftType)).Cast<OverdraftType>().ToList();
        public List<OverdraftType> Types { get { return types; } }

        private OverdraftType? selectedType;
        public OverdraftType? SelectedType
        {
            get => selectedType; set
            {
                SetProperty(ref selectedType, value);
                NotifyOfPropertyChange(() => SelectedType);
            }
        }

        private bool showCompaniesWithContract;
        public bool ShowCompaniesWithContract
        {
            get => showCompaniesWithContract; set
            {
                SetProperty(ref showCompaniesWithContract, value);
                NotifyOfPropertyChange(() => ShowCompaniesWithContract);
            }
        }

        /// <summary>
        /// Filled by UpdateFilters from the "Company" column filter. An empty list means no company
        /// filter. The setter swaps the list without raising a change notification.
        /// </summary>
        private List<int> companyIds = new();

        public List<int> CompanyIds
        {
            get { return companyIds; }
            set { companyIds = value; }
        }

        #endregion

        /// <summary>
        /// Holds the active contracts of all companies from the last successful contract call.
        /// FormatReports uses them to set CompanyHasContract. When that call fails, the previous
        /// list is kept.
        /// </summary>
        private List<Contract> activeContracts = new();

        /// <summary>
        /// The order of steps matters: filters, then reports, then contracts, then totals, then
        /// FormatReports, because FormatReports reads both Reports and activeContracts. A failed
        /// report call shows its errors and returns, leaving the old Reports and totals in place.
        /// The finally block clears the busy indicator on every path.
        /// </summary>
        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                // Must run before the company filtering below, so CompanyIds reflects the current
                // column filters.
                UpdateFilters();

                var response = await overdraftReportService.GetOverdraftReports(WloperatorId, Period);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors("Load Data", response.Errors);
                    return;
                }

                if (CompanyIds.Any())
                {
                    allReports = response.Data.Where(x => companyIds.Contains(x.CompanyId)).ToList();
                }
                else
                {
                    allReports = response.Data;
                }

                // Both conditions must hold. For example, status Invoiced with type null keeps
                // every invoiced report of any type.
                Reports = new ObservableCollection<FullReport>(allReports.Where(x => (SelectedStatus == null || x.Status == SelectedStatus) && (SelectedType == null || x.OverdraftType == SelectedType)));

                // A failure here only shows a message box. The load goes on using the contracts
                // from an earlier load.
                var contractResponse = await customerContractsService.GetAllContracts(WloperatorId, null, ContractStatus.Active);

                if (contractResponse.Success)
                {
                    activeContracts = contractResponse.Data;
                }
                else
                {
                    MessageBox.Show(Translation.GetTranslation("Couldn't load contract data"), Translation.GetTranslation("Fejl"), MessageBoxButton.OK);
                }

                TotalReportAmount = Reports.Count();
                ReportInvoicedAmount = Reports.Count(x => x.Status == OverdraftReportStatus.Invoiced);
                ReportNotInvoicedAmount = Reports.Count(x => x.Status == OverdraftReportStatus.NotInvoiced);

                TotalInvoiced = Math.Round(Reports.Where(x => x.Status == OverdraftReportStatus.Invoiced).Sum(x => x.Total), 2);
                TotalNotInvoiced = Math.Round(Reports.Where(x => x.Status == OverdraftReportStatus.NotInvoiced).Sum(x => x.Total), 2);

                // Runs after Reports is replaced, so that the new report objects get company
                // names, contract flags and error flags.
                await FormatReports();

                // The selection is cleared because the old report objects are no longer in
                // Reports.
                SelectedReport = null;
                SelectedReports = new List<FullReport>();
                GeneratedReportLines = new ObservableCollection<GeneratedReportLine>();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public void Filter()
        {
            // Filter on Type
            Predicate<FullReport> filterType = x => x.OverdraftType == OverdraftType.RoadWorks;

            // Filter on company
            Predicate<FullReport> filterCompany = x => !CompanyIds.Any() || companyIds.Contains(x.CompanyId);
        }

        /// <summary>
        /// Annotates each report in Reports in place and resets its deletion flag, so pending
        /// deletion marks do not survive a reload. If no company matches the report's CompanyId,
        /// CompanyName becomes null. A failed product call yields an empty product list. In that
        /// case every line with a nonzero Amount or InvoiceAmount is flagged MissingInEconomic, and
        /// its report gets HasErrors.
        /// </summary>
        public async Task FormatReports()
        {
            var companies = await companyClient.GetCompanies(WloperatorId, true);

            var economicProducts = await economicProductClient.GetProducts(WloperatorId);
            var products = economicProducts.Success ? economicProducts.Data : new List<EconomicProduct>();

            // Add companyName to overdraft report and check if product exists in economic
            foreach (var report in Reports)
            {
                report.MarkedForDeletion = false;

                report.CompanyName = companies.Where(x => x.ID == report.CompanyId).FirstOrDefault()?.Name;

                report.CompanyHasContract = activeContracts.Any(x => x.CompanyId == report.CompanyId);

                foreach (var line in report.SummedLines)
                {
                    // Lines with both Amount and InvoiceAmount at zero are never flagged. A line
                    // with Amount 0 and InvoiceAmount 12 still needs its product to exist.
                    if (line.Amount == 0 && line.InvoiceAmount == 0)
                    {
                        line.MissingInEconomic = false;
                        continue;
                    }

                    // A line's EconomicProductId is matched against each product's ProductNumber.
                    var product = products.Where(x => x.ProductNumber == line.EconomicProductId).FirstOrDefault();

                    if (product == null)
                    {
                        line.MissingInEconomic = true;
                    }
                    else
                        line.MissingInEconomic = false;
                }

                // HasErrors is true as soon as one summed line lacks its product.
                report.HasErrors = report.SummedLines.Any(x => x.MissingInEconomic == true);
            }
        }

        /// <summary>
        /// Called when the selection changes. A null selection, such as the one LoadData sets,
        /// leaves the grids as they are.
        /// </summary>
        public void ReportSelectionChanged()
        {
            if (SelectedReport == null)
                return;

            GeneratedReportLines = new ObservableCollection<GeneratedReportLine>(SelectedReport.SummedLines);
            InvoiceLines = new ObservableCollection<InvoiceLine>(SelectedReport.InvoiceLines);
            DeletedInvoiceLines = new ObservableCollection<InvoiceLine>(SelectedReport.DeletedInvoiceLines);
            Deltas = new ObservableCollection<DeltaLine>(SetDeltaLines());
        }


        /// <summary>
        /// Merges the rating lines and the invoice lines of SelectedReport by product number into
        /// one DeltaLine per product, summing each side's price and quantity. It then sets
        /// DeltaPrice to InvoicePrice minus RatingPrice. Example: rating lines for product 10 at
        /// 100 and 50, an invoice line for 10 at 120 and one for 20 at 30 give product 10 with
        /// rating 150, invoice 120 and delta −30, and product 20 with rating 0, invoice 30 and
        /// delta 30. SelectedReport must not be null.
        /// </summary>
        public List<DeltaLine> SetDeltaLines()
        {
            var deltas = new List<DeltaLine>();

            foreach (var line in SelectedReport.SummedLines)
            {
                // A linear lookup in the list built so far, so repeated product ids add to the
                // existing line instead of making a second one.
                var singleDelta = deltas.Where(x => x.EconomicProductNo == line.EconomicProductId).FirstOrDefault();

                if (singleDelta != null)
                {
                    singleDelta.RatingPrice += line.InvoiceAmount;
                    singleDelta.RatingQuantity += line.Amount;
                    continue;
                }

                deltas.Add(new DeltaLine()
                {
                    EconomicProductNo = line.EconomicProductId,
                    RatingPrice = line.InvoiceAmount,
                    RatingQuantity = line.Amount,
                    InvoicePrice = 0,
                    InvoiceQuantity = 0
                });

            }

            // Invoice products with no rating line get a new DeltaLine whose rating side is zero.
            foreach (var line in SelectedReport.InvoiceLines)
            {
                var singleDelta = deltas.Where(x => x.EconomicProductNo == line.ProductNumber).FirstOrDefault();

                if (singleDelta != null)
                {
                    singleDelta.InvoicePrice += line.TotalPrice;
                    singleDelta.InvoiceQuantity += line.Quantity;

                    continue;
                }

                deltas.Add(new DeltaLine()
                {
                    EconomicProductNo = line.ProductNumber,
                    RatingPrice = 0,
                    RatingQuantity = 0,
                    InvoicePrice = line.TotalPrice,
                    InvoiceQuantity = line.Quantity
                });
            }

            // Only price gets a difference. The quantity pairs are kept side by side without one.
            deltas.ForEach(x => x.DeltaPrice = x.InvoicePrice - x.RatingPrice);

            return deltas;
        }

        #region Filtering

        /// <summary>
        /// Snaps the chosen date to day 1 of its month before reloading, so a date on day 17
        /// becomes day 1 of the same month.
        /// </summary>
        public async void PeriodChanged()
        {
            Period = new DateTime(Period.Year, Period.Month, 1);
            await LoadData();
        }

        /// <summary>
        /// Status, type and column filter changes all reload from the service, rather than
        /// refiltering allReports in memory.
        /// </summary>
        public async void StatusChanged()
        {
            await LoadData();
        }

        public async void TypeChanged()
        {
            await LoadData();
        }

        public async void FilterChanged()
        {
            await LoadData();
        }

        /// <summary>
        /// Records a column filter without reloading. An empty value list removes an existing
        /// filter; otherwise the values set or replace the filter. An empty list for a column not
        /// yet present is stored as an empty filter, which UpdateFilters turns into no company
        /// filter. The next LoadData picks up the change.
        /// </summary>
        public override void Handle(FilteringEvent message)
        {
            if (Filters.ContainsKey(message.ColumnName) && !message.Values.Any())
            {
                Filters.Remove(message.ColumnName);
            }
            else
            {
                Filters[message.ColumnName] = message.Values;
            }
        }

        /// <summary>
        /// Rebuilds CompanyIds from the "Company" column only and ignores other columns.
        /// Int32.Parse throws on a non-numeric value, and that exception leaves LoadData through
        /// its finally block.
        /// </summary>
        private void UpdateFilters()
        {
            CompanyIds.Clear();

            foreach (var filter in Filters)
            {
                if (filter.Key == "Company")
                {
                    filter.Value.ForEach(x => CompanyIds.Add(Int32.Parse(x)));
                }
            }
        }

        #endregion

        /// <summary>
        /// Invoices the reports in SelectedReports that are not yet invoiced, or those in all of
        /// Reports when nothing is selected. Invoiced reports are always left out. So a selection
        /// made only of invoiced reports ends in the NO_REPORTS error and does not fall back to all
        /// reports.
        /// </summary>
        public async Task CreateInvoices()
        {
            var reports = Reports.Where(x => x.Status != OverdraftReportStatus.Invoiced).ToList();

            var title = Translation.GetTranslation("Create Invoices");

            if (SelectedReports.Any())
                reports = SelectedReports.Where(x => x.Status != OverdraftReportStatus.Invoiced).ToList();

            // Check if any reports exists
            if (!reports.Any())
            {
                var error = new Error("NO_REPORTS", Translation.GetTranslation("Could not get any reports to invoice"));
                dialogHandler.ShowErrors(title, error);
                return;
            }

            // The operator's invoice settings seed the dialog. If they fail to load, no dialog is
            // shown.
            var wlSetting = await wlOperatorClient.GetWLInvoiceSetting(WloperatorId);

            if (!wlSetting.Success)
            {
                dialogHandler.ShowErrors(title, wlSetting.Errors);
                return;
            }

            // Show invoice dialog
            var result = contractDialog.ShowCreateInvoice(wlSetting.Data, Period, title);
            // Only OK with data goes on. A cancelled dialog returns without a message.
            if (result != null && result.Response == DialogResult.OK && result.Data != null)
            {
                // ReportIds maps each report id to its company id. ToDictionary throws if a report
                // id appears twice.
                var config = new OverdraftInvoiceConfigDTO
                {
                    Heading = result.Data!.InvoiceHeading,
                    InvoiceTextOne = result.Data!.InvoiceTextOne,
                    InvoiceTextTwo = result.Data!.InvoiceTextTwo,
                    ErrorEmailAddress = result.Data.ErrorEmail,
                    ReportIds = reports.ToDictionary(x => x.Id, x => x.CompanyId)
                };

                try
                {
                    ShowBusyIndicator = true;

                    var response = await overdraftReportService.CreateOverdraftInvoices(WloperatorId, config);

                    if (!response.Success)
                    {
                        dialogHandler.ShowErrors(title, response.Errors);
                        return;
                    }

                    // The service only queues the work. Reports is not reloaded, so the shown
                    // statuses and totals stay as they were until the next LoadData.
                    MessageBox.Show(Translation.GetTranslation("Reports have been queued and will automatic be created in web invoice"), title, MessageBoxButton.OK);
                }
                finally
                {
                    ShowBusyIndicator = false;
                }

            }
        }

        /// <summary>
        /// Deletes every report in Reports flagged MarkedForDeletion, one call per report. Each
        /// success removes its report from Reports, and failures are collected per report and shown
        /// together, making the result false. With nothing flagged, it returns true without any
        /// call. Counts and totals are not recomputed here.
        /// </summary>
        public override async Task<bool> SaveData()
        {
            try
            {
                // ToList takes a snapshot, so Reports can be changed inside the loop below.
                var toDelete = Reports.Where(x => x.MarkedForDeletion).ToList();

                if (!toDelete.Any())
                {
                    return true;
                }

                ShowBusyIndicator = true;

                var groupedErrors = new Dictionary<string, List<CommonDTO.ErrorDTO>>();

                foreach (var report in toDelete)
                {
                    var response = await overdraftReportService.DeleteOverdraftReport(WloperatorId, report.CompanyId, report.Id);

                    if (!response.Success)
                    {
                        // A failed report stays in Reports and stays flagged, so a later SaveData
                        // tries it again. FormatReports clears the flag on reload.
                        groupedErrors.Add($"{Translation.GetTranslation("Report")}: {report.Id}", response.Errors);
                        continue;
                    }

                    Reports.Remove(report);
                }

                if (groupedErrors.Any())
                {
                    dialogHandler.ShowErrors(groupedErrors, Translation.GetTranslation("Delete Reports"));
                    return false;
                }

                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public override void Translate()
        {
            base.Translate();
        }

        /// <summary>
        /// Checks the selection and the PDF type before any call. It fetches the file name first so
        /// the save dialog can suggest it, and fetches the bytes only after the user confirms a
        /// path. The file is then written and started with Process.Start. Each failure shows its
        /// errors and returns, and the finally block clears the busy indicator.
        /// </summary>
        public async Task DownloadPDF()
        {
            var title = Translation.GetTranslation("Download PDF");

            if (SelectedReport == null)
            {
                var error = new Error("NOT_FOUND", Translation.GetTranslation("Select an overdraft report first"));
                dialogHandler.ShowErrors(title, error);
                return;
            }

            if (!supportedPDFTypes.Contains(SelectedReport.OverdraftType))
            {
                var error = new Error("NOT_SUPPORTED", Translation.GetTranslation("This overdraft type does not have a pdf"));
                dialogHandler.ShowErrors(title, error);
                return;
            }


            try
            {
                ShowBusyIndicator = true;

                var pdfInfoResponse = await overdraftReportService.GetOverdraftPDFInfo(WloperatorId, SelectedReport.CompanyId, SelectedReport.Id);

                if (!pdfInfoResponse.Success)
                {
                    dialogHandler.ShowErrors(title, pdfInfoResponse.Errors);
                    return;
                }

                SaveFileDialog dialog = new()
                {
                    Filter = "PDF files (*.pdf)|*.pdf",
                    FilterIndex = 0,
                    RestoreDirectory = true,
                    FileName = pdfInfoResponse.Data.FileName
                };

                // A cancelled dialog returns before the PDF bytes are requested.
                var saveResult = dialog.ShowDialog();

                if (saveResult != DialogResult.OK)
                {
                    return;
                }

                var response = await overdraftReportService.GetOverdraftPDF(WloperatorId, SelectedReport.CompanyId, SelectedReport.Id);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors(title, response.Errors);
                    return;
                }

                // FileMode.Create creates the file or overwrites an existing one at the chosen
                // path.
                using (var file = new FileStream(dialog.FileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                {
                    var bytes = response.Data.ToArray();
                    file.Write(bytes, 0, bytes.Length);
                    file.Close();
                }

                Process.Start(dialog.FileName);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Passes the culture to BaseModel and then calls CultureChanged on each report in Reports.
        /// Reports filtered out of Reports are not notified.
        /// </summary>
        public void SetCultureInfo(CultureInfo currentCulture)
        {
            BaseModel.SetCultureInfo(currentCulture);

            foreach (var item in Reports)
            {
                item.CultureChanged();
            }
        }

        public Task Notify(object property)
        {
            return new Task(() =>
            {
                NotifyOfPropertyChange(() => property);
                System.Console.WriteLine("reeee");
            });
        }

        public void Notifyy(object property)
        {
            NotifyOfPropertyChange(() => property);
            System.Console.WriteLine("errrrr");
        }

        /// <summary>
        /// Sends the ids of all SelectedReports, whatever their status or type, to the combined
        /// call, and writes the returned bytes to a zip path picked in a save dialog that suggests
        /// "combined". With no selection it returns at once. Unlike DownloadPDF, the busy indicator
        /// is on while the dialog is open, and the file is not opened afterwards.
        /// </summary>
        public async Task DownloadOverdrafts()
        {
            try
            {
                if (!SelectedReports.Any())
                {
                    return;
                }

                ShowBusyIndicator = true;

                SaveFileDialog dialog = new()
                {
                    Filter = "Zip files (*.zip)|*.zip",
                    FilterIndex = 0,
                    RestoreDirectory = true,
                    FileName = $"combined"
                };

                var saveResult = dialog.ShowDialog();

                if (saveResult != DialogResult.OK)
                {
                    return;
                }

                List<int> ids = SelectedReports.Select(x => x.Id).ToList();

                var response = await overdraftReportService.GetOverdraftPDFCombined(WloperatorId, ids);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Download Overdrafts"), response.Errors);
                    return;
                }

                // FileMode.Create overwrites an existing file at the chosen path.
                using (var file = new FileStream(dialog.FileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                {
                    var bytes = response.Data.ToArray();
                    file.Write(bytes, 0, bytes.Length);
                    file.Close();
                }
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// This marks every report currently in Reports and deletes them through SaveData. That
        /// means only the reports the company, status and type filters let through, not necessarily every report of
        /// the period.
        /// </summary>
        public async Task DeleteInvoicePeriod()
        {
            // show confirmation dialog
            if (MessageBox.Show(Translation.GetTranslation("Are you sure you want to delete all data for the selected period?\r\nThis action cannot be undone!"), Translation.GetTranslation("Delete all data for the period"), MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }

            // Flags are set only after the user confirms, on the report objects now shown.
            foreach (var item in Reports)
            {
                item.MarkedForDeletion = true;
            }

            // The result is not checked. SaveData shows its own errors, and reports it could not
            // delete stay flagged in Reports.
            await SaveData();
        }

    }
}
