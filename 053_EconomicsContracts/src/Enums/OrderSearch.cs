/*
 * Lists order search filters, with ALL as the zero default.
 */
namespace Economics.Contracts.Enums
{
    public enum OrderSearch
    {
        ALL = 0,
        DRAFT = 1,
        SENT = 2,
        MARKASDELETED = 3,
    }
}
