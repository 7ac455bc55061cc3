/*
 * Carries one overdraft report for a company: its period, usage and contract ranges, total,
 * status, type and timestamps. It also holds summed lines, detail groups, a PDF and an invoice
 * link.
 */
namespace ContractRating.Contracts.DTOs {
	using System;
	using System.Collections.Generic;
	using ContractRating.Contracts.Enums;

	public class OverdraftReportDTO {
		public int Id { get; set; }
		public int WLOperatorId { get; set; }
		public int CompanyId { get; set; }
		public DateTime Period { get; set; }
		/// <summary>
		/// EndPeriod is nullable, while the usage and contract range bounds cannot be null.
		/// </summary>
		public DateTime? EndPeriod { get; set; }
		public DateTime UsageFrom { get; set; }
		public DateTime UsageTo { get; set; }
		public DateTime ContractFrom { get; set; }
		public DateTime ContractTo { get; set; }
		public bool IsQuaterly { get; set; }
		/// <summary>
		/// Total is stored beside SummedLines and Details rather than computed from them.
		/// </summary>
		public decimal Total { get; set; }
		public OverdraftReportStatus Status { get; set; }
		public OverdraftType OverdraftType { get; set; }
		public int? RatingId { get; set; }
		public DateTime Created { get; set; }
		public DateTime? Updated { get; set; }
		public DateTime? Transferred { get; set; }

		/// <summary>
		/// None of these collections or references is initialized here, so each may be null.
		/// </summary>
		public List<OverdraftSummedLineDTO> SummedLines { get; set; }
		public List<OverdraftDetailDTO> Details { get; set; }
		public OverdraftReportPDFDTO ReportPDF { get; set; }
		public OverdraftReportInvoiceDTO ReportInvoice { get; set; }
	}
}
