/*
 * Plain data holder for one stored credential's resource, user name and password.
 */
namespace CredentialManager.DTO
{
    public class Credential
    {
        public string Applicationname { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }
    }
}
