/*
 * Pairs an integer EmployeeID with a Username string.
 */
namespace IdentityService.DTO
{
    public class EmployeeIdAndUsername
    {
        public int EmployeeID { get; set; }

        public string Username { get; set; }
    }
}
