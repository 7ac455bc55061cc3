/*
 * Maps a service code to an economic number per operator. It has creation and edit audit fields
 * and a virtual reference to the service code object.
 */
namespace ContractRating.Contracts.DTOs {
	using System;
	
	public class EconomicServiceCodeDTO {
		public int Id { get; set; }
		public int WLOperatorId { get; set; }
		public int ServiceCodeId { get; set; }
		public string EconomicNumber { get; set; }
		public DateTime Created { get; set; }
		public string CreatedBy { get; set; }
		public DateTime? LastEdit { get; set; }
		public string LastEditBy { get; set; }
		public virtual ServiceCodeDTO ServiceCode { get; set; }
	}
}
