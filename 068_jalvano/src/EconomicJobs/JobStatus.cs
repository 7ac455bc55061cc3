namespace jalvano
{
    /// <summary>
    /// The state of an economic job header (its Status column); a header with no status waits.
    /// </summary>
    public enum JobStatus
    {
        IsRunning = 1,
        IsTransferred = 2,
        IsError = 3
    }
}
