namespace BackendService.Contracts.Enums.RunProgramSettings
{
    /// <summary>
    /// How a rule's URL is opened. Stored as its number; a rule without a URL stores none.
    /// </summary>
    public enum UrlExecutionType
    {
        DefaultBrowser = 0,
        Background = 1
    }
}
