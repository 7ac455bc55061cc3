/*
 * Groups detail lines under a heading for one report, with a subtotal, caller, period and call
 * type.
 */
namespace ContractRating.Contracts.DTOs {
	using System;
	using System.Collections.Generic;
	using ContractRating.Contracts.Enums;

	public class OverdraftDetailDTO {
		public int Id { get; set; }
		public int OverdraftReportId { get; set; }
		public string Heading { get; set; }
		public List<OverdraftDetailLineDTO> Lines { get; set; }
		/// <summary>
		/// SubTotal is stored, not computed from Lines, so keep it in step when lines change.
		/// </summary>
		public decimal SubTotal { get; set; }
		public string CallFrom { get; set; }
		public DateTime Period { get; set; }
		public InvoiceCallType InvoiceCallType { get; set; }
	}
}
