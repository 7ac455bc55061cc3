/*
 * Wraps one overdraft report DTO, and the invoice it may carry, in a row model for a generated
 * grid. The constructor does all the work once: it wraps each summed line, splits the invoice
 * lines into live and deleted lists, and computes the gap between the invoice total and the
 * calculated total. After that, the read-only properties read through to the two DTOs and fall
 * back to empty, zero or null when there is no invoice. The company name and the three flags are
 * the only settable state, and they are stored through SetProperty.
 */
using ContractRating.Contracts.DTOs;
using ContractRating.Contracts.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using WpfControls;
using WpfControls.Attributes;

namespace CustomerContracts.Model
{
    public class FullReport : BaseModel
    {
        /// <summary>
        /// Both DTOs are fixed at construction; invoiceDTO is null when the report has no
        /// ReportInvoice.
        /// </summary>
        private OverdraftReportDTO reportDTO { get; }
        private InvoiceDTO invoiceDTO { get; }

        /// <summary>
        /// Decides the invoice-backed properties below; it tests ReportInvoice itself, not the
        /// Invoice inside it.
        /// </summary>
        private bool hasInvoice => reportDTO.ReportInvoice != null;
        /// <summary>
        /// Stays null without an invoice; otherwise it is computed once in the constructor and does
        /// not follow later changes to either DTO.
        /// </summary>
        private decimal? deltaPrice = null;

        private string companyName;
        private bool markedDelete;
        private bool hasErrors;
        private bool companyHasContract;

        /// <summary>
        /// Filled only in the constructor and handed out directly by the properties below, so
        /// callers share these lists and can modify them.
        /// </summary>
        private List<InvoiceLine> invoiceLines = new List<InvoiceLine>();
        private List<InvoiceLine> deletedInvoiceLines = new List<InvoiceLine>();
        private List<GeneratedReportLine> summedLines = new List<GeneratedReportLine>();

        public FullReport(OverdraftReportDTO overdraftReport)
        {
            this.reportDTO = overdraftReport;
            this.invoiceDTO = overdraftReport.ReportInvoice?.Invoice;

            // Summed lines are wrapped whether or not there is an invoice.
            reportDTO.SummedLines.ForEach(sumLine => summedLines.Add(new GeneratedReportLine(sumLine)));
            if (invoiceDTO != null)
            {
                // A line whose MarkedAsDeleted is null fails both filters and lands in neither
                // list; only an explicit false counts as live and an explicit true as deleted.
                invoiceDTO
                    .InvoiceLines
                    .Where(x => x.MarkedAsDeleted.HasValue && !x.MarkedAsDeleted.Value)
                    .ToList()
                    .ForEach(line => invoiceLines.Add(new InvoiceLine(line)));
                invoiceDTO
                    .InvoiceLines
                    .Where(x => x.MarkedAsDeleted.HasValue && x.MarkedAsDeleted.Value)
                    .ToList()
                    .ForEach(line => deletedInvoiceLines.Add(new InvoiceLine(line)));

                // Positive when the invoice charges more than was calculated: an invoice total of
                // 1200 against a report total of 1000 gives 200.
                deltaPrice = invoiceDTO.TotalPrice - reportDTO.Total;
            }

        }

        [Display(Order = 1)]
        [ReadOnly(true)]
        public int Id => reportDTO.Id;

        [DisplayName("Company Id")]
        [Display(Order = 2)]
        [ReadOnly(true)]
        public int CompanyId => reportDTO.CompanyId;

        [DisplayName("Company")]
        [Display(Order = 3)]
        [ReadOnly(true)]
        public string CompanyName { get => companyName; set => SetProperty(ref companyName, value); }

        [Display(Order = 4)]
        [DisplayName("Period")]
        [ReadOnly(true)]
        public string Period
        {
            get
            {
                string year = reportDTO.Period.ToString("yyyy", cultureInfo);
                string monthText = reportDTO.Period.ToString("MMMM", cultureInfo);
                // Puts the year first and upper-cases only the first letter of the month name,
                // keeping the rest as the shared cultureInfo formatted it.
                return year + " " + monthText[0].ToString().ToUpper() + monthText.Substring(1);
            }


        }

        [Display(Order = 5)]
        [DisplayName("Udregnet beløb")]
        [ReadOnly(true)]
        public decimal Total => reportDTO.Total;

        [Display(Order = 6)]
        [DisplayName("Status")]
        [ReadOnly(true)]
        public OverdraftReportStatus Status => reportDTO.Status;

        [Display(Order = 7)]
        [DisplayName("Type")]
        [ReadOnly(true)]
        public OverdraftType OverdraftType => reportDTO.OverdraftType;

        [Display(Order = 8)]
        [DisplayName("Created")]
        [ReadOnly(true)]
        public DateTime Created => reportDTO.Created;

        [Display(AutoGenerateField = false)]
        [DisplayName("Updated")]
        [ReadOnly(true)]
        public DateTime? Updated => reportDTO.Updated;

        [Display(AutoGenerateField = false)]
        public bool MarkedForDeletion { get => markedDelete; set => SetProperty(ref markedDelete, value); }

        [Display(Order = 9)]
        [DisplayName("Has Errors")]
        [ReadOnly(true)]
        public bool HasErrors { get => hasErrors; set => SetProperty(ref hasErrors, value); }

        [Display(Order = 10)]
        [DisplayName("Company Has Contract")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToCells)]
        [ReadOnly(true)]
        public bool CompanyHasContract { get => companyHasContract; set => SetProperty(ref companyHasContract, value); }

        #region InvoiceDTO info
        [Display(Order = 12)]
        [DisplayName("e-conomic Id")]
        [ReadOnly(true)]
        public int? InvoiceNumber => hasInvoice ? invoiceDTO.InvoiceNumber : (int?)null;

        [Display(Order = 13)]
        [ReadOnly(true)]
        public string Heading => hasInvoice ? invoiceDTO.Heading : string.Empty;

        [Display(Order = 14)]
        [ReadOnly(true)]
        public string TextLine1 => hasInvoice ? invoiceDTO.TextLine1 : string.Empty;

        [Display(Order = 15)]
        [ReadOnly(true)]
        public string TextLine2 => hasInvoice ? invoiceDTO.TextLine2 : string.Empty;

        [Display(Order = 16)]
        [ReadOnly(true)]
        public bool? Booked => HasInvoiceReturnNullable<bool>(inv => inv.Booked);

        [Display(Order = 17)]
        [ReadOnly(true)]
        public int? BookedInvoiceNumber => HasInvoiceReturnNullable<int>(inv => inv.BookedInvoiceNumber);

        [Display(Order = 18)]
        [ReadOnly(true)]
        public DateTime? InvoiceDate => HasInvoiceReturnNullable<DateTime>(inv => inv.InvoiceDate);

        /// <summary>
        /// Yields 0 both with no invoice and with a null invoice total, so a zero here does not
        /// prove an invoice exists.
        /// </summary>
        [Display(Order = 20)]
        [ReadOnly(true)]
        public decimal TotalPrice => hasInvoice ? invoiceDTO?.TotalPrice ?? 0.0M : 0.0M;

        [Display(Order = 21)]
        [DisplayName("Delta (faktura - udregnet)")]
        [ReadOnly(true)]
        public decimal? DeltaPrice => deltaPrice; 

        public List<InvoiceLine> InvoiceLines => invoiceLines;
        public List<InvoiceLine> DeletedInvoiceLines => deletedInvoiceLines;
        #endregion

        #region Overdraft DTO Info
        public List<GeneratedReportLine> SummedLines => summedLines;
        #endregion

        #region Helper methods
        /// <summary>
        /// Runs the selector on the report's invoice and lifts the value-type result into a
        /// nullable, or returns null when there is no ReportInvoice; Booked, BookedInvoiceNumber
        /// and InvoiceDate use it.
        /// </summary>
        private Treturn? HasInvoiceReturnNullable<Treturn>(Func<InvoiceDTO, Treturn> selector) where Treturn : struct
        {
            if (reportDTO.ReportInvoice != null)
            {
                Treturn ret = selector(reportDTO.ReportInvoice.Invoice);
                return ret;
            }
            return null;
        }
        #endregion
    }
}
