/*
 * Lists invoice search filters with values 0 to 9 in order, ALL being the zero default.
 */
namespace Economics.Contracts.Enums
{
    public enum InvoiceSearch
    {
        ALL = 0,
        DRAFTS = 1,
        BOOKED = 2,
        MarkAsDeleted =3,
        NotPaided =4,
        idCustomer = 5,
        OnlyBooked = 6,
        Booked = 7,
        BookedInvoice = 8,
        InvoiceArchive = 9
    }
}
