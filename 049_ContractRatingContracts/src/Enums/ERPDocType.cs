/*
 * Document type kinds, each pinned to an explicit number.
 */
namespace ContractRating.Contracts.Enums
{
    public enum ERPDocType
    {
        OVERDRAFT_REPORT_DOCX = 122,
        OVERDRAFT_REPORT_LATEX = 221,
        OVERDRAFT_REPORT_LATEX_TEST = 222
    }
}
