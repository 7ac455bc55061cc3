namespace BackendService.Contracts.Enums.RunProgramSettings
{
    /// <summary>
    /// The phone event that starts a run-program rule. Stored as its number.
    /// </summary>
    public enum PhoneEventOriginType
    {
        Ringing = 0,
        Answered = 1,
        HungUp = 2
    }
}
