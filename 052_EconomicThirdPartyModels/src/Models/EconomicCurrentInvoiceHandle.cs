/*
 * Holds the integer read from a JSON "id" property.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicCurrentInvoiceHandle
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

    }
}
