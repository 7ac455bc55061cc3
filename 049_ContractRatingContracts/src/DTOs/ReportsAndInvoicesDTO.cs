/*
 * Pairs a list of overdraft reports with a list of invoices.
 */
using System.Collections.Generic;

namespace ContractRating.Contracts.DTOs
{
    public class ReportsAndInvoicesDTO
    {
        public List<OverdraftReportDTO> Reports { get; set; }

        public List<InvoiceDTO> Invoices { get; set; }
    }
}
