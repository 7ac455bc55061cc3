/*
 * Holds stock of a product at a location with a unique id and status; IdType here is not nullable,
 * unlike in ProductDTO, and Product and Location stay null until set.
 */
using Warehouse.Contracts.Enums;

namespace Warehouse.Contracts.DTO
{
    public class WareDTO
    {
        public string UniqueID { get; set; }
        public IdType IdType { get; set; }
        public int ProductID { get; set; }
        public int TranslatedProductId { get; set; }
        public int LocationID { get; set; }
        public int Units { get; set; }
        public int WlOperatorID { get; set; }
        public Status Status { get; set; }
        
        public ProductDTO Product { get; set; }
        public LocationDTO Location { get; set; }
    }
}
