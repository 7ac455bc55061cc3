namespace BackendService.Contracts.Enums.RunProgramSettings
{
    /// <summary>
    /// Direction of the call whose event starts a run-program rule. Stored as its number.
    /// </summary>
    public enum PhoneEventDirectionType
    {
        In = 0,
        Out = 1
    }
}
