/*
 * Data shape of one order line: its order and product ids, quantity and price, one-off and monthly
 * discounts, profit-share amounts and audit fields.
 */
using System;

namespace Butterfly.Contracts.DTOs
{
    public class OrderLineDTO
    {
        public int Id { get; set; }

        public int? Sort { get; set; }

        public int OrderId { get; set; }

        public int ProductId { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Quantity is a decimal, so fractional amounts such as 1.5 fit.
        /// </summary>
        public decimal Quantity { get; set; }

        public decimal Price { get; set; }

        /// <summary>
        /// Discount and IsPercentageDiscount are stored side by side, and no calculation combines
        /// them in this class. The monthly-fee pair works the same way.
        /// </summary>
        public decimal? Discount { get; set; }

        public bool? IsPercentageDiscount { get; set; }

        public decimal MonthlyFee { get; set; }

        public decimal? MonthlyFeeDiscount { get; set; }

        public bool? IsPercentageMonthlyFeeDiscount { get; set; }

        public string Comment { get; set; }

        public int? DeliveryNotePrinted { get; set; }

        public decimal? DB { get; set; }

        public decimal? DBSalesman { get; set; }

        public decimal? DBCosalesman { get; set; }

        public DateTime? LastEdit { get; set; }

        public string LastEditUser { get; set; }

        public int? CommunicationAreaId { get; set; }
    }
}
