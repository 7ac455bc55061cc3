/*
 * Links one overdraft report to one invoice by their ids, with the link's creation time.
 */
using System;

namespace Economics.Contracts.DTOs
{
    public class OverdraftReportInvoiceDTO
    {
        public int Id { get; set; }
        public int OverdraftReportId { get; set; }
        public int InvoiceId { get; set; }
        public DateTime Created { get; set; }

    }
}
