/*
 * Holds one operator's invoice prices for a line, a fax and a SIP extension, as decimals.
 */
namespace ContractRating.Contracts.DTOs
{
    public class WLInvoicePriceDTO
    {
        public int Id { get; set; }

        public int WLOperatorId { get; set; }

        public decimal LinePrice { get; set; }

        public decimal FaxPrice { get; set; }

        public decimal SIPExtensionPrice { get; set; }
    }
}
