/// <summary>
/// Lets callers that hold a function number as uint check it against the token's functions.
/// In the global namespace so it is found without a using of Authentication.
/// </summary>
public static class TokenManagerExtensions
{
    public static bool ValidateEmployeeAccessToFunction(this Authentication.ITokenManager tokenManager, uint function)
    {
        return tokenManager.ValidateEmployeeAccessToFunction((int)function);
    }
}
