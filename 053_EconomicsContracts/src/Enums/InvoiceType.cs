/*
 * Lists invoice kinds from 1 to 5; no member is 0, so default(InvoiceType) is unnamed.
 */
namespace Economics.Contracts.Enums
{
    public enum InvoiceType
    {
        Reseller = 1,
        Contract_USAGE = 2,
        Other = 3,
        Contract = 4,
        EconomicJob = 5,
    }
}
