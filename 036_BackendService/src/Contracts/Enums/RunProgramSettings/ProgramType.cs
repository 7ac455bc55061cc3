namespace BackendService.Contracts.Enums.RunProgramSettings
{
    /// <summary>
    /// What a run-program rule does when its phone event occurs. Stored as its number.
    /// </summary>
    public enum ProgramType
    {
        RunProgram = 0,
        RunWebSite = 1,
        WebRequest = 2,
        ChangePhoneStatus = 3,
        LaunchUrl = 4,
        RunNTQ = 5
    }
}
