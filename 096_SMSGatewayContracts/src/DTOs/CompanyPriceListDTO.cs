/*
 * Links a company ID to a price list ID, both plain integers.
 */
namespace SMSGateway.Contracts.DTOs
{
    public class CompanyPriceListDTO
    {
        public int CompanyID { get; set; }
        public int PriceListID { get; set; }
    }
}
