/*
 * Links an overdraft report to an invoice by id, with a creation time and an invoice object
 * reference.
 */
namespace ContractRating.Contracts.DTOs {
	using System;

	public class OverdraftReportInvoiceDTO {
		public int Id { get; set; }
		public int OverdraftReportId { get; set; }
		public int InvoiceId { get; set; }
		public DateTime Created { get; set; }

		public InvoiceDTO Invoice { get; set; }
	}
}
