namespace VirtualPBXNew.Enums
{
    /// <summary>
    /// State of an extension or queue member as the designer colours it.
    /// </summary>
    public enum MemberStatus
    {
        UNKNOWN,
        ONLINE,
        OFFLINE,
        IDLE,
        OFF_DUTY,
        PAUSE_ON,
        PAUSE_OFF,
        DND_ON,
        DND_OFF
    }
}
