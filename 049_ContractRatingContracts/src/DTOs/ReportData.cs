/*
 * Bundles overdraft reports, invoices and report-to-invoice entries; ReportsAndInvoicesDTO holds
 * the same first two lists.
 */
using System.Collections.Generic;

namespace ContractRating.Contracts.DTOs
{
    public class ReportData
    {
        public List<OverdraftReportDTO> Reports { get; set; }

        public List<InvoiceDTO> Invoices { get; set; }

        public List<OverdraftReportInvoiceDTO> InvoiceReports { get; set; }


    }
}
