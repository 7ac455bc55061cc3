/*
 * Represents a product with name, description, product id string, group, sale, cost and monthly
 * prices, an InEconomic flag and its EconomicProductGroupDTO.
 */
namespace Economics.Contracts.DTOs
{
    public class ProductDTO
    {
        public virtual int Id { get; set; }
        public virtual int WlOperatorId { get; set; }
        public virtual string Name { get; set; }
        public virtual string Description { get; set; }
        public virtual string EconomicProductId { get; set; }
        /// <summary>
        /// ProductGroupId is non-nullable while ProductGroup can be null, so the id may be set
        /// without loading the group object.
        /// </summary>
        public virtual int ProductGroupId { get; set; }
        public virtual decimal Price { get; set; }
        public virtual decimal CostPrice { get; set; }
        public virtual decimal MonthlyFee { get; set; }
        public virtual bool InEconomic { get; set; }
        public virtual EconomicProductGroupDTO ProductGroup { get; set; }
    }
}
