/*
 * Named identifiers with explicit, non-contiguous numeric values, so each member's number stays
 * fixed.
 */
namespace BlockedNumbers.Contracts.Enums
{
    public enum IdentityFunction
    {
        ipoffice_CrossWhiteLabels = 31,
        InvoiceFileGenerator_Invoice_GetAlmeren = 10149,
    }
}
