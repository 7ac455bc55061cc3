/*
 * Holds cost and sales rates for three destination groups (world, EU and domestic) for a
 * white-label operator, optionally narrowed to one company. Every rate is nullable.
 */
namespace SMSGateway.Contracts.DTOs
{
    public class SMSGatewayRateDTO
    {
        public int WLOperatorID { get; set; }
        public int? Company { get; set; }
        public decimal? WorldCostRate { get; set; }
        public decimal? WorldSalesRate { get; set; }
        public decimal? EUCostRate { get; set; }
        public decimal? EUSalesRate { get; set; }
        public decimal? DomesticCostRate { get; set; }
        public decimal? DomesticSalesRate { get; set; }
    }
}
