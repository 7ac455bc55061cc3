/*
 * Carries one invoice line with description, product number, sort key, optional quantity, unit
 * price, discount, total and line number, and flags for manual entry and deletion.
 */
namespace ContractRating.Contracts.DTOs {
    public class InvoiceLineDTO {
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
        public Unit Unit { get; set; }
        /// <summary>
        /// Manually and MarkedAsDeleted are nullable but start as false, so a new line reads false
        /// rather than null.
        /// </summary>
        public bool? Manually { get; set; } = false;
        public bool? MarkedAsDeleted { get; set; } = false;
    }
}
