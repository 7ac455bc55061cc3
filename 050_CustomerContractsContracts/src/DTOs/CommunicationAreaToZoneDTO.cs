/*
 * Links a communication area to one country code on its to side.
 */
namespace CustomerContracts.Contracts.DTOs
{
	public class CommunicationAreaToZoneDTO
	{
		public virtual int Id { get; set; }
		public virtual int CommunicationAreaId { get; set; }
		public virtual int CountryCodeId { get; set; }
	}
}
