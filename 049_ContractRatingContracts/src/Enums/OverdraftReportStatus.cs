/*
 * Report states; after BOOKED = 2, Invoiced is 3, NotInvoiced 4 and Won 5.
 */
namespace ContractRating.Contracts.Enums
{
    public enum OverdraftReportStatus
    {
        CREATED = 0,
        DRAFTED = 1,
        BOOKED = 2,
        Invoiced,
        NotInvoiced,
        Won,
    }
}
