/*
 * Maps productGroupNumber to Id; neither property has an ignore condition, so both are written.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicProductGroup
    {
        [JsonPropertyName("productGroupNumber")]
        public int Id { get; set; }

        [JsonPropertyName("name")]
        public string Name { get; set; }
    }
}
