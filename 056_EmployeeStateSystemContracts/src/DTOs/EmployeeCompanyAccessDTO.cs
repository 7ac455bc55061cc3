/*
 * Relates an employee to a company by id; the nullable ids and HasNoAccess can be absent, so null
 * differs from false.
 */
namespace EmployeeStateSystem.Contracts.DTOs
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
