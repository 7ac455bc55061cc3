namespace Warehouse.Contracts.Enums
{
    /// <summary>
    /// Values skip 3; NOTAPPLICABLE is 4, and 0 names no member.
    /// </summary>
    public enum MovementDirection
    {
        Incoming = 1,
        Outgoing = 2,
        NOTAPPLICABLE = 4
    }
}
