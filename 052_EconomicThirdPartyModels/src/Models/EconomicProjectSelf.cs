/*
 * Refers to a project by number and self link, and each is omitted on write at its default, 0 or
 * null.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicProjectSelf
    {
        [JsonPropertyName("projectNumber")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public int ProjectNumber { get; set; }

        [JsonPropertyName("self")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Self { get; set; }
    }
}
