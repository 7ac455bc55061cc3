/*
 * Links an Id to a CompanyId and a WLOperatorId, all required integers.
 */
namespace EmployeeService.Contracts.DTOs
{
    public class CompanyDTO
    {
        public int Id { get; set; }

        public int CompanyId { get; set; }

        public int WLOperatorId { get; set; }
    }
}
