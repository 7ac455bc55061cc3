/*
 * Carries one rated fixnet call record with its company, account, period, service code, duration,
 * invoice amount, zone and from and to numbers.
 */
namespace ContractRating.Contracts.DTOs {
	using System;

	public class CDRFixnetRatedDTO {
		public int Id { get; set; }
		public int CDRId { get; set; }
		public int Company { get; set; }
		public int Account { get; set; }
		public DateTime Period { get; set; }
		/// <summary>
		/// StartTime is nullable, so a record can arrive without a start time.
		/// </summary>
		public DateTime? StartTime { get; set; }
		public string ServiceCode { get; set; }
		public int Duration { get; set; }
		public decimal InvoiceAmount { get; set; }
		public long SumDuration { get; set; }
		public string Zone { get; set; }
		public string ToCountry { get; set; }
		/// <summary>
		/// GroupServiceCodeId may be null.
		/// </summary>
		public int? GroupServiceCodeId { get; set; }
		public string From { get; set; }
		public string ToNumber{ get; set; }
	}
}
