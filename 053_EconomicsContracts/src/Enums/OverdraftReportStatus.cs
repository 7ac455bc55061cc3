/*
 * A report is CREATED (0, the default) or ISSUED (1).
 */
namespace Economics.Contracts.Enums
{
    public enum OverdraftReportStatus
    {
        CREATED = 0,
        ISSUED = 1
    }
}
