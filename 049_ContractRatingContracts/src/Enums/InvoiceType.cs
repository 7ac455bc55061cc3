/*
 * Invoice kinds numbered 1 to 5, so the default value, 0, has no name.
 */
namespace ContractRating.Contracts.Enums
{
    public enum InvoiceType
    {
        Reseller = 1,
        Contract_USAGE = 2,
        Other = 3,
        Contract = 4,
        EconomicJob=5
    }
}
