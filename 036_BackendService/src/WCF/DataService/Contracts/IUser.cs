namespace BackendService.WCF.DataService.Contracts
{
    /// <summary>
    /// The credentials a WCF client signs in with: a token when there is one, else user name and
    /// password.
    /// </summary>
    public interface IUser
    {
        string Token { get; }

        string Username { get; }

        string Password { get; }
    }
}
