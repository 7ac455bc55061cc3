/*
 * Holds an EmployeeID with a Username and Password, all settable and unvalidated.
 */
namespace IdentityService.DTO
{
    public class EmployeeSipCredentials
    {
        public int EmployeeID { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
