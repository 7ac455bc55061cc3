/*
 * Carries one stock value adjustment for a product: the decimal change, its comment, who made it,
 * when, and for which WlOperatorID.
 */
using System;

namespace Warehouse.Contracts.DTO
{
    public class AdjustmentDTO
    {
        public int Id { get; set; }
        public int ProductId { get; set; }
        public decimal ValueChange { get; set; }
        public string Comment { get; set; }
        public string TransactionUser { get; set; }
        public DateTime TransactionDate { get; set; }
        public int WlOperatorID { get; set; }
    }
}
