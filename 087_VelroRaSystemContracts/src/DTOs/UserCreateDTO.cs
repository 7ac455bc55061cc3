/*
 * Request to create a user for an employee, with an optional password.
 */
namespace VelroRaSystem.Contracts.DTOs
{
    public class UserCreateDTO
    {
        public int EmployeeId { get; set; }
        public bool SetPassword { get; set; }
        public string Password { get; set; }
    }
}
