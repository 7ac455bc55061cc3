/*
 * Holds overdraft invoicing settings: an int-to-int map of report ids, an error email address, a
 * heading and two invoice text lines.
 */
namespace ContractRating.Contracts.DTOs {
	using System.Collections.Generic;

	public class OverdraftInvoiceConfigDTO {
		public Dictionary<int, int> ReportIds { get; set; }
		public string ErrorEmailAddress { get; set; }
		public string Heading { get; set; }
		public string InvoiceTextOne { get; set; }
		public string InvoiceTextTwo { get; set; }
	}
}
