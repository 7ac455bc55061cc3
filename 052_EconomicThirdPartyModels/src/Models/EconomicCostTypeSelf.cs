/*
 * References a cost type by number and link; a number of 0 and a null link are both left out of
 * written JSON.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicCostTypeSelf
    {
		[JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("costTypeNumber")]
        public int CostTypeNumber { get; set; }
		[JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault), JsonPropertyName("self")]
        public string Self { get; set; }
	}
}
