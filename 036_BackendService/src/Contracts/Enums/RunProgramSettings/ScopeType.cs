namespace BackendService.Contracts.Enums.RunProgramSettings
{
    /// <summary>
    /// Whom a run-program rule applies to: its owner only, the whole company, the rule's
    /// locations or the rule's employees. Stored as its number.
    /// </summary>
    public enum ScopeType
    {
        Private = 0,
        Company = 1,
        SelectedLocations = 2,
        SelectedEmployees = 3
    }
}
