/*
 * Links one product id to one service code id.
 */
namespace CustomerContracts.Contracts.DTOs
{
	public class ProductServiceCodeDTO
	{
		public virtual int Id { get; set; }
		public virtual int ServiceCodeId { get; set; }
		public virtual int ProductId { get; set; }
	}
}
