namespace Architecture.Contracts
{
    /// <summary>
    /// The signed-in user as the screens show or sign with it (jalvoTra.User implements it).
    /// </summary>
    public interface IUser
    {
        string DisplayName { get; }

        string PhoneNumber { get; }

        string EmailAdress { get; }
    }
}
