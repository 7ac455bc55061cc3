/*
 * PDF kinds counting up from INVOICE = 1, so EXTRA_PDF is 3.
 */
namespace ContractRating.Contracts.Enums
{
    public enum PdfType
    {
        INVOICE = 1,
        OVERDRAFT_SPECIFICATION,
        EXTRA_PDF
    }
}
