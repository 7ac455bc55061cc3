/*
 * Maps a number prefix string to a decimal cost price, with an ID.
 */
namespace SMSGateway.Contracts.DTOs
{
    public class SMSGatewayCostRateDTO
    {
        public int Id { get; set; }
        public string Prefix { get; set; }
        public decimal CostPrice { get; set; }
    }
}
