/*
 * Names the kinds of sale price reference, with UNKNOWN as 0.
 */
namespace SalesPricesSystem.Contracts.Enums
{
    public enum SalePriceReference
    {
        UNKNOWN = 0,
        PRODUCTS = 1,
        WLMOBILENUMBERPROPERTYNAMES = 2
    }
}
