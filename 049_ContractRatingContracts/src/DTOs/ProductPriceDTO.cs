/*
 * Holds one product price entry with a price group, company group and included quantity. Its
 * communication area, company, service code and tombstone date are optional.
 */
namespace ContractRating.Contracts.DTOs {
	using System;

	public class ProductPriceDTO {
		public int Id { get; set; }
		public int ProductId { get; set; }
		public int? CommunicationAreaId { get; set; }
		public DateTime Created { get; set; }
		public decimal Price { get; set; }
		public int PriceGroup { get; set; }
		public int? CompanyId { get; set; }
		public int CompanyGroup { get; set; }
		public int Included { get; set; }
		/// <summary>
		/// TombStone and the other nullable fields may be left null.
		/// </summary>
		public DateTime? TombStone { get; set; }
		public int? ServiceCodeId { get; set; }
	}
}
