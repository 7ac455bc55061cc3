/*
 * Holds a priced item for a company and period, with invoice text, a product reference, and
 * optional start and close dates.
 */
namespace ContractRating.Contracts.DTOs {
    using System;

    public class DravilorDTO {
        public int Id { get; set; }
        public DateTime Period { get; set; }
        public decimal Price { get; set; }
        public string InvoiceText { get; set; }
        public int CompanyId { get; set; }
        /// <summary>
        /// InvoiceCompanyId is nullable and kept separate from CompanyId.
        /// </summary>
        public int? InvoiceCompanyId { get; set; }
        public int DravilorId { get; set; } 
        public int ProductId { get; set; } //Foreign key
        public DateTime? StartDate { get; set; }
        public DateTime? Closed { get; set; }
    }
}
