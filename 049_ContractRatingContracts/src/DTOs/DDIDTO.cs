/*
 * Holds a number assigned to a company for a period, with a start date and an optional close date.
 */
namespace ContractRating.Contracts.DTOs {
	using System;
	using ContractRating.Contracts.Enums;
	
	public class DDIDTO {
		public int Id { get; set; }
		public int CompanyId { get; set; }
		public DateTime Period { get; set; }
		public string Number { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime? CloseDate { get; set; }
	}
}
