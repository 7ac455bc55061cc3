/*
 * References an employee group by number and link, both written even when 0 or null.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicEmployeeGroup
    {
        [JsonPropertyName("employeeGroupNumber")]
        public int EmployeeGroupNumber { get; set; }
        [JsonPropertyName("self")]
        public string Self { get; set; }
    }
}
