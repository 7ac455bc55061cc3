namespace ResellerSystem.Contracts.Enums
{
    /// <summary>
    /// Zero is UNKNOWN, so an unset ResellerType never means LORVANO.
    /// </summary>
    public enum ResellerType
    {
        UNKNOWN = 0,
        LORVANO = 1
    }
}
