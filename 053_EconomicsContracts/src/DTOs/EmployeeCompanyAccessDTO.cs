/*
 * Records whether an employee has no access to a company; every field except Id and Company is
 * nullable.
 */
namespace Economics.Contracts.DTOs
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
