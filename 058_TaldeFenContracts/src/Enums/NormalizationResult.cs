namespace TaldeFen.Enums
{
    /// <summary>
    /// Outcome of normalizing one raw record.
    /// </summary>
    public enum NormalizationResult
    {
        NotApplicable,
        Success,
        Failed,
        Pending
    }
}
