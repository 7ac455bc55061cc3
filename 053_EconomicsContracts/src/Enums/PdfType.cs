/*
 * Lists PDF kinds from 1 to 3; default(PdfType) is 0 and matches none of them.
 */
namespace Economics.Contracts.Enums
{
    public enum PdfType
    {
        INVOICE = 1,
        OVERDRAFT_SPECIFICATION = 2,
        EXTRA_PDF = 3
    }
}
