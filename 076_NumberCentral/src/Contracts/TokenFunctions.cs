namespace CompanyService.Contracts.Enums
{
    /// <summary>
    /// Function ids as they come in the auth token (ITokenManager.AuthTokenFunctions is a list of int).
    /// </summary>
    public static class TokenFunctions
    {
        /// <summary>
        /// The user may only work within its own whitelabel in the number central.
        /// 0 matches no issued function, so no token carries it.
        /// </summary>
        public const int NUMBER_CENTRAL_WHITELABEL_ONLY_USER = 0;
    }
}
