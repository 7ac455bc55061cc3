/*
 * Records a fee for an extension type charged to a company in one period, with invoice text and a
 * decimal discount percentage.
 */
namespace ContractRating.Contracts.DTOs {
    using System;

    public class ExtensionFeeHistoryDTO {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public DateTime Period { get; set; }
        public string ExtensionType { get; set; }
        public string InvoiceText { get; set; }
        public decimal Fee { get; set; }
        public decimal DiscountPct { get; set; }
    }
}
