/*
 * Lists overdraft kinds, with USAGE as the zero default.
 */
namespace Economics.Contracts.Enums
{
    public enum OverdraftType
    {
        USAGE = 0,
        RESELLER = 1,
        CONTRACT = 2,
        COMBINED_CONTRACT_USAGE = 3
    }
}
