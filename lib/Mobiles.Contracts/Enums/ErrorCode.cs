namespace Mobiles.Contracts.Enums
{
    /// <summary>
    /// Error codes of the mobile calls, as the int an ErrorDTO carries.
    /// </summary>
    public static class ErrorCode
    {
        public const int NoResultFound = 1;
    }
}
