/*
 * Holds one mobile number entry for a period. It has owning and invoice companies, extension,
 * invoice text, subscription type code, network operator, and optional close and port dates.
 */
namespace ContractRating.Contracts.DTOs {
	using System;
    using ContractRating.Contracts.Enums;

    public class MobileNumberDTO {
		public int Id { get; set; }
		public int MobileId { get; set; }
		public DateTime Period { get; set; }
		public int CompanyId { get; set; }
		public int InvoiceCompanyId { get; set; }
		public int Extension { get; set; }
		public string MSISDN { get; set; }
		public string InvoiceText { get; set; }
		public int AbbType { get; set; }
		public NetworkOperator NetworkOperatorId { get; set; }
		public DateTime? Closed { get; set; }
		public DateTime? PortDate { get; set; }
		/// <summary>
		/// Each of the three data cards has its own nullable start and close pair. The class does
		/// not check that a close date falls after its start.
		/// </summary>
		public DateTime? Datacard1StartDate { get; set; }
		public DateTime? Datacard1CloseDate { get; set; }
		public DateTime? Datacard2StartDate { get; set; }
		public DateTime? Datacard2CloseDate { get; set; }
		public DateTime? Datacard3StartDate { get; set; }
		public DateTime? Datacard3CloseDate { get; set; }
	}
}
