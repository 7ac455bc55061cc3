/*
 * Links a company to an optional employee and employee company, with no logic of its own.
 */
namespace SetVariablesService.Contracts.DTOs
{
    public class EmployeeCompanyAccessDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public int? EmployeeCompanyId { get; set; }
        public int? EmployeeId { get; set; }
        /// <summary>
        /// The nullable flag has three states: true, false, or null when unset.
        /// </summary>
        public bool? HasNoAccess { get; set; }
    }
}
