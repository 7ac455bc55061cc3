/*
 * Places one unique id of a product at a location; a new instance has Status NOTAPPLICABLE, the 0
 * value.
 */
using Warehouse.Contracts.Enums;

namespace Warehouse.Contracts.DTO
{
    public class UniqueWareDTO
    {
        public string UniqueID { get; set; }
        public int ProductID { get; set; }
        public int LocationID { get; set; }
        public int WlOperatorID { get; set; }
        public Status Status { get; set; }
    }
}
