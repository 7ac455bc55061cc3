/*
 * Carries one rated mobile call record: the mobile, UTC call time, duration, service code, summed
 * duration, invoice amount, and from and to countries and numbers.
 */
namespace ContractRating.Contracts.DTOs {
	using System;

	public class CDRRatedDTO {
		public long Id { get; set; }
		public DateTime Period { get; set; }
		public int Company { get; set; }

		public int MobileId { get; set; }
		public DateTime UtcTimeOfCall { get; set; }
		/// <summary>
		/// CallDuration and SumDuration are separate longs, and neither is derived from the other
		/// here.
		/// </summary>
		public long CallDuration { get; set; }
		public int ServiceCodeId { get; set; }
		public long SumDuration { get; set; }
		public decimal InvoiceAmount { get; set; }
		
		public string FromCountry { get; set; }
		public string ToCountry { get; set; }
		public string MSISDN { get; set; }
		public string CalledNumber { get; set; }
	}
}
