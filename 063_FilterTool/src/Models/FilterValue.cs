/*
 * One JSON condition: a property name, a FilterOperators code, and a value whose text
 * FilterGenerator converts to that property's type.
 */
namespace FilterTool.Models
{
    /// <summary>
    /// Project models
    /// </summary>
    public class FilterValue
    {
        [System.Text.Json.Serialization.JsonPropertyName("field")]
        public string? Field { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("operator")]
        public string? Operator { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("value")]
        public object? Value { get; set; }
    }
}
