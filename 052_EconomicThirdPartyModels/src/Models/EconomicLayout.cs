/*
 * Identifies a layout by number and name; both drop out at their defaults on write, so an unset
 * layout serializes as an empty JSON object.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicLayout
    {
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        [JsonPropertyName("layoutNumber")]
        public int LayoutNumber { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        [JsonPropertyName("name")]
        public string Name { get; set; }
    }
}
