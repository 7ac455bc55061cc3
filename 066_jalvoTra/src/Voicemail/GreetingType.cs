namespace jalvoTra.Voicemail
{
    /// <summary>
    /// Recorded greetings of a mailbox; the name is sent as is in the greetingtype query value.
    /// </summary>
    public enum GreetingType
    {
        Busy,
        Unavail,
        Temp
    }
}
