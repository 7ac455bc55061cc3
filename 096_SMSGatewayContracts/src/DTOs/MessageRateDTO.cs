/*
 * Holds cost, sales and WL cost rates plus a destination type, all nullable.
 */
namespace SMSGateway.Contracts.DTOs
{
    public class MessageRateDTO
    {
        public decimal? CostRate { get; set; }
        public decimal? SalesRate { get; set; }
        public decimal? WlCostPrice { get; set; }
        public int? DestinationType { get; set; }
    }
}
