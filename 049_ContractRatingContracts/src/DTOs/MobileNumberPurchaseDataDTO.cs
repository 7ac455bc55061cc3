/*
 * Records a package name against a mobile id and invoice company for one period.
 */
namespace ContractRating.Contracts.DTOs {
	using System;

	public class MobileNumberPurchaseDataDTO{
		public long Id { get; set; }
		public DateTime Period { get; set; }
		public int InvoiceCompanyId { get; set; }
		public int MobileId { get; set; }
		public string SYSAZAPackageName { get; set; }
	}
}
