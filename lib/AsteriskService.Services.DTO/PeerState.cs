namespace AsteriskService.Services.DTO
{
    /// <summary>
    /// Registration state of a phone as the phone service reports it.
    /// </summary>
    public enum PeerState
    {
        Registered,
        Unreachable,
        REACHABLE
    }
}
