/*
 * Pairs a self link with a VAT code; neither property has an ignore condition.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicVatAccountSelf
    {
        [JsonPropertyName("self")]
        public string Self { get; set; }

        [JsonPropertyName("vatCode")]
        public string VatCode { get; set; }
    }
}
