/*
 * Links a company to an optional employee and employee company. HasNoAccess is a nullable bool, so
 * null is a third state beside true and false.
 */
namespace Statistics.Contracts.DTOs
{
    public class EmployeeCompanyAccessDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public int? EmployeeCompanyId { get; set; }
        public int? EmployeeId { get; set; }
        public bool? HasNoAccess { get; set; }
    }
}
