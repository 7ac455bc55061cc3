/*
 * Carries a password value and flag for one employee, addressed by WLOperatorId, CompanyId and
 * EmployeeId.
 */
namespace VelroRaSystem.Contracts.DTOs
{
    public class UserSetPasswordDTO
    {
        public int WLOperatorId { get; set; }
        public int CompanyId { get; set; }
        public int EmployeeId { get; set; }
        public bool HasPassword { get; set; }
        public string Password { get; set; }
    }
}
