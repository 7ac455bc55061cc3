/*
 * Carries one summed invoice line of an overdraft report. It holds text, unit price, invoice
 * amount, usage and amount, several classifying enums, ordering and deletion fields, timestamps,
 * an order and a contract month.
 */
namespace ContractRating.Contracts.DTOs {
	using System;
	using ContractRating.Contracts.Enums;

	public class OverdraftSummedLineDTO {
		public int Id { get; set; }
		public int OverdraftReportId { get; set; }
		public string InvoiceText { get; set; }
		/// <summary>
		/// unitPrice and order are lowercase property names, so code and mappings must use them
		/// exactly as spelled.
		/// </summary>
		public decimal unitPrice { get; set; }
		public decimal InvoiceAmount { get; set; }
		public long Usage { get; set; }
		public decimal Amount { get; set; }
		public InvoiceCallType InvoiceCallType { get; set; }
		public InvoiceUsageType Type { get; set; }
		public AmountType AmountType { get; set; }
		public string EconomicProductId { get; set; }
		public SubscriptionType SubscriptionType { get; set; }
		public CreationType CreationType { get; set; }
		/// <summary>
		/// LineNumber, SortKey, AddOnRowId and ContractMonth are nullable, so a line can lack any
		/// of them.
		/// </summary>
		public int? LineNumber { get; set; }
		public int? SortKey { get; set; }
		public bool MarkedAsDeleted { get; set; }
		public int? AddOnRowId { get; set; }
		public DateTime? Created { get; set; }
		public DateTime? Edited { get; set; }
		public DateTime CurrentPeriod { get; set; }
		public OrderDTO order { get; set; }
		public DateTime StartDate { get; set; }
		public int? ContractMonth { get; set; }
	}
}
