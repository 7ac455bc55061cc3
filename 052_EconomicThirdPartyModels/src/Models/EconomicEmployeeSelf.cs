/*
 * References an employee by number and link; a number of 0 and a null link are omitted, so an
 * unset reference writes {}.
 */
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicEmployeeSelf
    {
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault),JsonPropertyName("employeeNumber")]
        public int EmployeeNumber { get;set;}
        [JsonIgnore (Condition = JsonIgnoreCondition.WhenWritingDefault),JsonPropertyName("self")]
        public string Self { get; set; }
    }
}
