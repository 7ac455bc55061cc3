/*
 * Carries one price entry for an ordered product: a reference ID plus price, discount and monthly
 * fee values, each nullable so any may be absent.
 */
namespace SalesPricesSystem.Contracts.DTOs
{
    public class OrderProductPriceDTO
    {
        public int? SalespriceReferenceTableReferenceID { get; set; }
        public decimal? Price { get; set; }
        public decimal? Discount { get; set; }
        public bool? IsPercentageDiscount { get; set; }
        public decimal? MonthlyFee { get; set; }
        public decimal? MonthlyFeeDiscount { get; set; }
        public bool? IsPercentageMonthlyFeeDiscount { get; set; }
    }
}
