/*
 * Carries a company's numeric id together with its WLOperatorId value.
 */
namespace EmployeeStateSystem.Contracts.DTOs
{
    public class CompanyDTO
    {
        public int CompanyId { get; set; }
        public int WLOperatorId { get; set; }
    }
}
