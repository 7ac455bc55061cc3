/*
 * Carries one aggregated usage entry for a company, number and service code in a period. It holds
 * raw and calculated durations, invoice amounts with their covered parts, and an optional pool.
 * The class only stores these values and computes none of them.
 */
namespace ContractRating.Contracts.DTOs {
	using System;
	using ContractRating.Contracts.Enums;
	
	public class AggregatedDTO {
		public long Id { get; set; }
		public int CompanyId { get; set; }

		/// The year and month this entry is for
		public DateTime Period { get; set; }
		public string Number { get; set; }
		public int ServiceCodeId { get; set; }
		public string ServiceCode { get; set; }
		public long Duration { get; set; }
		public long CoveredDuration { get; set; }
		public double DurationCalculated { get; set; }
		public double CoveredDurationCalculated { get; set; }
		public AmountType UnitType { get; set; }
		public long Unit { get; set; }
		public decimal InvoiceAmount { get; set; }
		public decimal CoveredInvoiceAmount { get; set; }
		/// <summary>
		/// PoolId is nullable, so an entry can belong to no pool.
		/// </summary>
		public int? PoolId { get; set; }
		public string PoolName { get; set; }
		public DateTime Created { get; set; }
	}
}
