/*
 * Maps one line of an invoice or order to JSON. The amounts are nullable and carry no ignore
 * condition, so an unset amount is written as null, which keeps a missing price apart from a zero
 * one.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicLine
    {
        [JsonPropertyName("lineNumber")]
        public int LineNumber { get; set; }

        [JsonPropertyName("sortKey")]
        public int SortKey { get; set; }

        [JsonPropertyName("description")]
        public string Description { get; set; }

        [JsonPropertyName("product")]
        public EconomicProduct Product { get; set; }

        [JsonPropertyName("quantity")]
        public decimal? Quantity { get; set; }

        /// <summary>
        /// UnitPrice, Discount and TotalPrice are bound to unitNetPrice, discountPercentage and
        /// totalNetAmount.
        /// </summary>
        [JsonPropertyName("unitNetPrice")]
        public decimal? UnitPrice { get; set; }

        [JsonPropertyName("discountPercentage")]
        public decimal? Discount { get; set; }

        [JsonPropertyName("unitCostPrice")]
        public decimal? UnitCostPrice { get; set; }

        [JsonPropertyName("totalNetAmount")]
        public decimal? TotalPrice { get; set; }

        [JsonPropertyName("marginInBaseCurrency")]
        public decimal? MarginInBaseCurrency { get; set; }

        [JsonPropertyName("marginPercentage")]
        public decimal? MarginPercentage { get; set; }

        /// <summary>
        /// Manually is never read from or written to JSON and exists only in memory.
        /// </summary>
        [JsonIgnore]
        public bool Manually { get; set; }
    }
}
