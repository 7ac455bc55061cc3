/*
 * Holds an EmployeeID with its Username and Emailaddress strings.
 */
namespace IdentityService.DTO
{
    public class UserDetails
    {
        public int EmployeeID { get; set; }
        public string Username { get; set; }
        public string Emailaddress { get; set; }
    }
}
