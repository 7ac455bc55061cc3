/*
 * Names an order type scoped to one operator id.
 */
namespace CustomerContracts.Contracts.DTOs
{
    public class OrderTypeDTO
    {
        public virtual int Id { get; set; }
        public virtual int WLOperatorId { get; set; }
        public virtual string Name { get; set; }
    }
}
