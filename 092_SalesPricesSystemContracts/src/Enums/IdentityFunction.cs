/*
 * Names identity function numbers with fixed explicit values, in Get, Edit and Delete groups per
 * area, plus single Get entries for support data and data-exchange history. Because the values are
 * fixed, changing one alters which stored or exchanged number it matches.
 */
namespace SalesPricesSystem.Contracts.Enums
{
    public enum IdentityFunction
    {
        SalesPricesSystem_SaleReferences_Get = 11052,
        SalesPricesSystem_SaleReferences_Edit = 11053,
        SalesPricesSystem_SaleReferences_Delete = 11054,

        SalesPricesSystem_SalePriceReferenceFunction_Get = 11056,
        SalesPricesSystem_SalePriceReferenceFunction_Edit = 11057,
        SalesPricesSystem_SalePriceReferenceFunction_Delete = 11058,

        SalesPricesSystem_SalePrices_Get = 11060,
        SalesPricesSystem_SalePrices_Edit = 11061,
        SalesPricesSystem_SalePrices_Delete = 11062,

        SalesPricesSystem_SupportData_Get = 11067,

        SalesPricesSystem_History_DataExchange_Get = 11069,
    }
}
