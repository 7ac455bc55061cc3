/*
 * Names a service code, with a separate invoice name and a type id.
 */
namespace CustomerContracts.Contracts.DTOs
{
	public class ServiceCodeDTO
	{
		public virtual int Id { get; set; }
		public virtual string Name { get; set; }
		public virtual string InvoiceName { get; set; }
		public virtual int ServiceCodeTypeId { get; set; }


	}
}
