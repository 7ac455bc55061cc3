namespace jalvoTra
{
    /// <summary>
    /// The signed-in user's access level (LoginResult.AccessLevel), from the most rights to the
    /// fewest; RadMain grants the rights of each level that has no database entry. The numbers
    /// follow that order (a refused sign-in gives a negative level).
    /// </summary>
    public enum AccessLevel
    {
        Administrator = 1,
        Supporter,
        WLadministrator,
        WLSupport,
        Salesman,
        Dealer,
        UserAdministrator,
        User
    }
}
