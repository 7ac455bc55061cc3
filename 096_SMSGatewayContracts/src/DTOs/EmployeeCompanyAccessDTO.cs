/*
 * Describes one access record linking a company to an optional employee and employee company.
 * HasNoAccess is nullable, so unset is distinct from false.
 */
namespace SMSGateway.Contracts.DTOs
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
