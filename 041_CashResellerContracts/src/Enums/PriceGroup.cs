/*
 * Five price levels, from Standard at 0 to Contract at 4, and Standard is the default.
 */
namespace CashReseller.Contracts.Enums
{
    public enum PriceGroup
    {
        Standard = 0, 
        CustomerGroup = 1,
        Customer = 2,
        Order = 3,
        Contract = 4
    }
}
