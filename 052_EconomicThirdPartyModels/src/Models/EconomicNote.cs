/*
 * Carries a heading and two text lines for a document's notes; each is omitted on write when null,
 * while an empty string is still written.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicNote
    {
        [JsonPropertyName("heading")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Heading { get; set; }

        [JsonPropertyName("textLine1")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string TextLine1 { get; set; }

        [JsonPropertyName("textLine2")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string TextLine2 { get; set; }
    }
}
