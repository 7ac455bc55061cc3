/*
 * Report states CREATED and ISSUED, where CREATED is zero and so the default.
 */
namespace CashReseller.Contracts.Enums
{
    public enum OverdraftReportStatus
    {
        CREATED = 0,
        ISSUED = 1
    }
}
