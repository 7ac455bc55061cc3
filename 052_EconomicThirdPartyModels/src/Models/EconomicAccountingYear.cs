/*
 * Names an accounting year as text; the year and self keys are left out of written JSON while
 * null, so an unset instance writes {}.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicAccountingYear
    {
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("year")]
        public string Year { get; set; }
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("self")]
        public string Self { get; set; }
    }
}
