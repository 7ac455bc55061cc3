/*
 * Holds one sales rate in a price list for one destination type; the rate may be null.
 */
namespace SMSGateway.Contracts.DTOs
{
    public class SMSGatewayPriceListDTO
    {
        public int PriceListID { get; set; }
        public int DestinationTypeID { get; set; }
        public decimal? SalesRate { get; set; }
    }
}
