/*
 * Links one country code id to a communication area as a from zone.
 */
namespace ContractRating.Contracts.DTOs {
	public class CommunicationAreaFromZoneDTO {


		public int Id { get; set; }


		public int CommunicationAreaId { get; set; }


		public int CountryCodeId { get; set; }
	}
}
