/*
 * Requests a quantity change of a product at one location, with a tally reason, an optional
 * converted product and the unique ids involved.
 */
using System.Collections.Generic;
using Warehouse.Contracts.Enums;

namespace Warehouse.Contracts.DTO
{
    public class MovementAdjustmentDTO
    {
        public int Quantity { get; set; }
        public int LocationID { get; set; }
        public TallyReason TallyReason { get; set; }
        public int ProductId { get; set; }
        public int ConvertedProductId { get; set; }
        public string Comment { get; set; }
        public List<string> UniqueIDs { get; set; }
    }
}
