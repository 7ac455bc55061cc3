/*
 * Trade entry with the same shape as LookupAllTradeDTO, but with Name in place of Text.
 */
namespace MarketingService.Contracts.DTOs
{
    public class TradeDTO
    {
        public string TradeCode { get; set; }

        public string ParentTradeCode { get; set; }

        public int Level { get; set; }

        public string Name { get; set; }

        public string Section { get; set; }
    }
}
