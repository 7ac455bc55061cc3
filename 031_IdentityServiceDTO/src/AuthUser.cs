/*
 * Plain data holder for a user's Name, Login and Email strings, all null until set.
 */
namespace IdentityService.DTO
{
    public class AuthUser
    {
        public string Name { get; set; }
        public string Login { get; set; }
        public string Email { get; set; }
    }
}
