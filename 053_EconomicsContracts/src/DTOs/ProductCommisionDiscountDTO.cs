/*
 * Sets a discount for one product group within a commission group, as an optional amount and an
 * optional percentage, with edit audit fields.
 */
using System;

namespace Economics.Contracts.DTOs
{
    public class ProductCommisionDiscountDTO
    {
        public int ID { get; set; }
        public int ProductCommisionGroupID { get; set; }
        public int ProductGroupID { get; set; }
        public decimal? Discount { get; set; }
        public decimal? DiscountPct { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
