/*
 * Holds a product group with an optional order type and an optional transfer-disable flag; every
 * property is virtual, so a subclass can override it.
 */
namespace Economics.Contracts.DTOs
{
    public class EconomicProductGroupDTO
    {
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
        public virtual int? OrderTypeId { get; set; }
        public virtual bool? DisableTransferToEconomics { get; set; }
    }
}
