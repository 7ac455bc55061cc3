namespace Mobiles.Contracts.Enums
{
    /// <summary>
    /// The state of a number porting request.
    /// </summary>
    public enum NPStatus
    {
        Requested,
        Confirmed,
        Rejected,
        Closed
    }
}
