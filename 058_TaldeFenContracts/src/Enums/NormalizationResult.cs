namespace TaldeFen.Enums
{
    /// <summary>
    /// Outcome of normalizing one raw record. The CDR screens use the Pascal-case names and the
    /// sales screens the upper-case ones; each upper-case name is the same value as its
    /// Pascal-case twin.
    /// </summary>
    public enum NormalizationResult
    {
        NotApplicable,
        Success,
        Failed,
        Pending,

        NOT_APPLICABLE = NotApplicable,
        OK = Success,
        FAILED = Failed,
        FAIL = Failed,
        PENDING = Pending
    }
}
