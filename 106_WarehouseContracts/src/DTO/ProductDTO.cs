/*
 * Identifies a product per WLOperatorId; a null IdType differs from IdType.None, which is 0.
 */
using Warehouse.Contracts.Enums;

namespace Warehouse.Contracts.DTO
{
    public class ProductDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public string Name { get; set; }
        public IdType? IdType { get; set; }
        public string EconomicProductID { get; set; }
    }
}
