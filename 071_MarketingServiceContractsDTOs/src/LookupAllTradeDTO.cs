/*
 * One trade code entry with its level, parent code, text and section, so entries can form a code
 * hierarchy.
 */
namespace MarketingService.Contracts.DTOs {
    public class LookupAllTradeDTO
    {
        public string TradeCode { get; set; }

        public int Level { get; set; }

        public string ParentTradeCode { get; set; }

        public string Text { get; set; }

        public string Section { get; set; }
    }
}
