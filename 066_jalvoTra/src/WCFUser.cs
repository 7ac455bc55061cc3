using BackendService.WCF.DataService.Contracts;

namespace jalvoTra
{
    /// <summary>
    /// Exposes the current session credentials from Helper on every read, so they are never cached
    /// here.
    /// </summary>
    public class WCFUser : IUser
    {
        public string Token
        {
            get { return Helper.AccessToken; }
        }

        public string Username
        {
            get { return Helper.Username; }
        }

        public string Password
        {
            get { return Helper.Password; }
        }
    }
}
