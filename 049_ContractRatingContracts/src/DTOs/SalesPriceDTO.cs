/*
 * Holds one sales price row for an operator, scoped by optional company or company group ids and
 * by a reference table id and reference id, with creation and last-edit audit fields.
 */
using System;

namespace ContractRating.Contracts.DTOs
{
    public class SalesPriceDTO
    {
        public int Id { get; set; }

        public int WLOperatorId { get; set; }

        public int? CompanyId { get; set; }

        public int? CompanyGroupId { get; set; }

        public int SalespriceReferenceTableId { get; set; }

        public int SalespriceReferenceTableReferenceId { get; set; }

        /// <summary>
        /// Price, discounts, monthly fee and their percentage flags are all nullable, so any of
        /// them may be absent.
        /// </summary>
        public decimal? Price { get; set; }

        public decimal? Discount { get; set; }

        public bool? IsPercentageDiscount { get; set; }

        public decimal? MonthlyFee { get; set; }

        public decimal? MonthlyFeeDiscount { get; set; }

        public bool? IsPercentageMonthlyFeeDiscount { get; set; }

        public DateTime ValidFrom { get; set; }

        /// <summary>
        /// ValidTo is nullable, so a price may have no end date, while ValidFrom is always set.
        /// </summary>
        public DateTime? ValidTo { get; set; }

        public string Note { get; set; }

        public DateTime Created { get; set; }

        public string CreatedUser { get; set; }

        public DateTime LastEdit { get; set; }

        public string LastEditUser { get; set; }
    }
}
