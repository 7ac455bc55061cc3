/*
 * Two overdraft kinds, USAGE and RESELLER, where USAGE is zero and so the default.
 */
namespace CashReseller.Contracts.Enums
{
    public enum OverdraftType
    {
        USAGE = 0,
        RESELLER = 1

    }
}
