/*
 * Names an operator and links it to one company id.
 */
namespace CustomerContracts.Contracts.DTOs
{
	public class WlOperatorDTO
	{
		public virtual int Id { get; set; }
		public virtual int CompanyId { get; set; }
		public virtual string Name { get; set; }

	}
}
