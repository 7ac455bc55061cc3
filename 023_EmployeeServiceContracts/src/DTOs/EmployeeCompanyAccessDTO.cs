/*
 * Carries one company-access entry whose employee links and HasNoAccess flag are all nullable, so
 * each may be omitted.
 */
namespace EmployeeService.Contracts.DTOs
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
