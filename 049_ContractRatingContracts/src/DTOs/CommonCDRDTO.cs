/*
 * Puts mobile and fixnet call records into one shape for reporting, with Type telling which source
 * SpecficId refers to. It carries the raw duration beside covered and pool-included parts and
 * their calculated doubles. It also holds several invoice amounts side by side, plus fields filled
 * during calculation such as country names and call endpoints.
 */
namespace ContractRating.Contracts.DTOs {
	using System;
	using ContractRating.Contracts.Enums;

	public class CommonCDRDTO {
		public long Id { get; set; }
		public int ReportId { get; set; }
		public DateTime ReportPeriod { get; set; }

		/// Row Id in CDRRated
		public long CDRId { get; set; }

		/// Row Id in CDRRated or CDRFixnetRated depending on the Type
		public int SpecficId { get; set; }
		/// <summary>
		/// Set Type together with SpecficId, because the id cannot be resolved without it.
		/// </summary>
		public CDRType Type { get; set; }
		public bool FixnetOutboundForwarded { get; set; }

		public AmountType AmountType { get; set; }
		public int Company { get; set; }
		public DateTime Period { get; set; }
		public DateTime UtcTimeOfCall { get; set; }
		public int ServiceCodeId { get; set; }
		public int? GroupServiceCodeId { get; set; }

		/// Seconds for Perminut/Megabytes for Permb
		public long CallDuration { get; set; }
		public long CoveredDuration { get; set; }
		public long PoolIncludedDuration { get; set; }
		public double CallDurationCalculated { get; set; }
		public double CoveredDurationCalculated { get; set; }
		
		/// For reporting
		public long Unit { get; set; }
		public decimal InvoiceAmount { get; set; }
		/// <summary>
		/// InvoiceAmount, ActualInvoiceAmount and CoveredInvoiceAmount are independent decimals.
		/// Nothing here keeps them consistent, so whoever sets one must also set the others.
		/// </summary>
		public decimal ActualInvoiceAmount { get; set; }
		public decimal CoveredInvoiceAmount { get; set; }

		public string Zone { get; set; }

		//* Fixnet: from/to numbers. Mobile: from/to country
		public int? FromCountryId { get; set; }
		public int? ToCountryId { get; set; }
		// Calc-fields
		public string FromCountry { get; set; }
		public string ToCountry { get; set; }
		public string CallFrom { get; set; }
		public string CallTo { get; set; }

		/// <summary>
		/// ShowNegative and UsedInPool are plain flags set by the caller; the class never derives
		/// them.
		/// </summary>
		public bool ShowNegative { get; set; }
		public bool UsedInPool { get; set; }

		/// <summary>
		/// CommunicationAreaId is nullable, so a record can have no communication area.
		/// </summary>
		public int? CommunicationAreaId { get; set; }
	}
}
