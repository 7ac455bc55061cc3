namespace BackendService.Contracts.Enums.RunProgramSettings
{
    /// <summary>
    /// HTTP method of a WebRequest rule. Stored as its number; a rule of another program type may
    /// store none.
    /// </summary>
    public enum WebRequestMethodType
    {
        Get = 0,
        Post = 1,
        Put = 2,
        Delete = 3
    }
}
