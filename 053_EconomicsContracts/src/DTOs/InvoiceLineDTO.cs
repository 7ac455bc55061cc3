/*
 * Describes one invoice line, linked by InvoiceId and placed by SortKey, with product, quantity,
 * prices, discount and a Unit.
 */
namespace Economics.Contracts.DTOs
{
    public class InvoiceLineDTO
    {
        public int Id { get; set; }
        public int InvoiceId { get; set; }
        public int SortKey { get; set; }
        public string Description { get; set; }
        public string ProductNumber { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? UnitPrice { get; set; }
        public decimal? Discount { get; set; }
        public decimal? TotalPrice { get; set; }
        public int? LineNumber { get; set; }
        public Unit unit { get; set; }
        /// <summary>
        /// Manually and MarkedAsDeleted are nullable but default to false, so they hold null only
        /// when it is assigned explicitly.
        /// </summary>
        public bool? Manually { get; set; } = false;
        public bool? MarkedAsDeleted { get; set; } = false;
    }
}
