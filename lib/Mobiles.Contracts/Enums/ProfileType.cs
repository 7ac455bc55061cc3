namespace Mobiles.Contracts.Enums
{
    /// <summary>
    /// The kind of a subscription profile.
    /// </summary>
    public enum ProfileType
    {
        Standard,
        Company,
        Pool,
        PoolProfile = Pool
    }
}
