/*
 * Describes an employee by number, name and group; with no ignore conditions, null and 0 are
 * written too.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicEmployee
    {
        [JsonPropertyName("employeeNumber")]
        public int EmployeeNumber { get; set; }
        [JsonPropertyName("employeeGroup")]
        public EconomicEmployeeGroup EmployeeGroup { get; set; }
        [JsonPropertyName("name")]
        public string Name { get; set; }
    }
}
