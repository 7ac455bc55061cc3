namespace Mobiles.Contracts.Enums
{
    /// <summary>
    /// Which voicemail a mobile uses: none (cancelled), the network operator's or SYSAZA's.
    /// </summary>
    public enum VoicemailType
    {
        Cancelled,
        NetworkOperator,
        SYSAZAVoicemail,
        Lorvano = NetworkOperator
    }
}
