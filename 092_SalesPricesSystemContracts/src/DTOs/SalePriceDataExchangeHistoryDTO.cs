/*
 * Records one data-exchange history entry for a sale price. It holds the entry's state, the
 * reference it belongs to, and a snapshot of the sale price's fields flattened under a SalePrices
 * prefix. Earlier price values sit under an Old prefix, and the entry also records when and by
 * whom it was created.
 */
using System;

namespace SalesPricesSystem.Contracts.DTOs
{
    public class SalePriceDataExchangeHistoryDTO
    {
        public int Id { get; set; }
        public int StateId { get; set; }
        public string StateName { get; set; }
        public int WLOperatorId { get; set; }
        public int SalesPriceReferenceTableId { get; set; }
        public int SalesPriceReferenceTableReferenceId { get; set; }
        /// <summary>
        /// Every SalePrices field is nullable, so the type allows an entry with no sale price
        /// snapshot attached.
        /// </summary>
        public int? SalePricesId { get; set; }
        public int? SalePricesCompanyId { get; set; }
        public string SalePricesCompanyName { get; set; }
        public int? SalePricesCompanyGroupId { get; set; }
        public string SalePricesCompanyGroupName { get; set; }
        public decimal? SalePricesPrice { get; set; }
        public decimal? SalePricesMonthlyFee { get; set; }
        public decimal? SalePricesDiscount { get; set; }
        public bool? SalePricesIsPercentageDiscount { get; set; }
        public DateTime? SalePricesValidFrom { get; set; }
        public DateTime? SalePricesValidTo { get; set; }
        public string SalePricesNote { get; set; }
        public DateTime? SalePricesCreated { get; set; }
        public string SalePricesCreatedUser { get; set; }
        public DateTime? SalePricesLastEdit { get; set; }
        public string SalePricesLastEditUser { get; set; }
        /// <summary>
        /// These Old values pair with SalePricesPrice, SalePricesMonthlyFee, SalePricesDiscount and
        /// SalePricesIsPercentageDiscount, so before and after values can be compared.
        /// </summary>
        public decimal? OldPrice { get; set; }
        public decimal? OldMonthlyFee { get; set; }
        public decimal? OldDiscount { get; set; }
        public bool? OldIsPercentageDiscount { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
    }
}
