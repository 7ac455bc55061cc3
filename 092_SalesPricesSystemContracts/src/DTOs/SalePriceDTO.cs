/*
 * Describes one stored sale price row: the reference it prices, an optional company or
 * company-group scope, the price and monthly fee with their discounts, a validity window, and
 * audit fields for creation and last edit.
 */
using System;

namespace SalesPricesSystem.Contracts.DTOs
{
    public class SalePriceDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        /// <summary>
        /// Both scope IDs are nullable, and ErrorCode has a separate code for when company and
        /// group are both set.
        /// </summary>
        public int? CompanyId { get; set; }
        public int? CompanyGroupId { get; set; }
        public int SalespriceReferenceTableId { get; set; }
        public int SalespriceReferenceTableReferenceId { get; set; }
        public decimal? Price { get; set; }
        public decimal? Discount { get; set; }
        public bool? IsPercentageDiscount { get; set; }
        public decimal? MonthlyFee { get; set; }
        public decimal? MonthlyFeeDiscount { get; set; }
        public bool? IsPercentageMonthlyFeeDiscount { get; set; }
        public DateTime ValidFrom { get; set; }
        public DateTime? ValidTo { get; set; }
        public string Note { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
