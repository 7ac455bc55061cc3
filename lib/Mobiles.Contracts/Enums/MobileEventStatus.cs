namespace Mobiles.Contracts.Enums
{
    /// <summary>
    /// The state of a planned mobile event.
    /// </summary>
    public enum MobileEventStatus
    {
        Scheduled,
        Active,
        Completed,
        Cancelled
    }
}
