namespace NumberCentral.Contracts.Enums
{
    /// <summary>
    /// Where a number stands in the inventory. The values are the status codes the number
    /// overview filters by.
    /// </summary>
    public enum NumberStatus
    {
        Available = 1,
        Reserved = 2,
        Withheld = 6,
        Free = Available,
        Blocked = Reserved,
        Blacklisted = Withheld,
        InProvider = 3,
        Exported = 4
    }
}
