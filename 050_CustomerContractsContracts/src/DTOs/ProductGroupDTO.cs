/*
 * Names a product group for one operator, with an optional order type id and loaded order type
 * object.
 */
namespace CustomerContracts.Contracts.DTOs
{
	public class ProductGroupDTO
	{
		public virtual int Id { get; set; }
	    public virtual int WLOperatorId { get; set; }
	    public virtual int? OrderTypeId { get; set; }
		public virtual string Name { get; set; }
        public virtual OrderTypeDTO OrderType { get; set; }
        
	}
}
