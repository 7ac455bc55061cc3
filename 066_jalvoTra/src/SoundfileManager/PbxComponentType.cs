namespace jalvoTra.SoundfileManager
{
    /// <summary>
    /// PBX component tables that can own sound files; a name equals the table name, which
    /// PBXComponent.TypeName holds.
    /// </summary>
    public enum PbxComponentType
    {
        IVR,
        Queues,
        ReadNumbers,
        Decisions,
        Calendars,
        Voicemails,
        GetPhone,
        SayNumbers,
        DISA,
        Meetme,
        QueueCallBack,
        Moh,
        Announcements
    }
}
