/*
 * Supplies credentials for backend service calls: the token always comes from Helper, while the
 * user name and password come from the constructor when given and otherwise from Helper's session
 * values.
 */
using BackendService.WCF.DataService.Contracts;

namespace jalvoTra
{
    public class WCFUser : IUser
    {
        private readonly string username;
        private readonly string password;

        public WCFUser()
        {
        }

        /// <summary>
        /// Signs in with the given user name and password instead of the session's.
        /// </summary>
        public WCFUser(string username, string password)
        {
            this.username = username;
            this.password = password;
        }

        public string Token
        {
            get { return Helper.AccessToken; }
        }

        public string Username
        {
            // A null argument also falls back, so passing only a password still uses the session's
            // user name.
            get { return username ?? Helper.Username; }
        }

        public string Password
        {
            get { return password ?? Helper.Password; }
        }
    }
}
