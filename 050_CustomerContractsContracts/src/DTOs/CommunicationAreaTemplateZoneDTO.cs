/*
 * Links a template, by TemplateId, to one country code id.
 */
namespace CustomerContracts.Contracts.DTOs
{
	public class CommunicationAreaTemplateZoneDTO
	{
		public virtual int Id { get; set; }
		public virtual int TemplateId { get; set; }
		public virtual int CountryCodeId { get; set; }
	}
}
