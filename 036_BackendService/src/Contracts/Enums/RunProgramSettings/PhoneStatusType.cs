namespace BackendService.Contracts.Enums.RunProgramSettings
{
    /// <summary>
    /// The phone status a ChangePhoneStatus rule sets. Stored as its number; a rule of another
    /// program type stores none.
    /// </summary>
    public enum PhoneStatusType
    {
        Available = 0,
        Busy = 1,
        DoNotDisturb = 2,
        Away = 3
    }
}
