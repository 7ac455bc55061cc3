/*
 * Lists error codes with explicit numeric values, grouped by area: reference tables, reference
 * functions, sale prices, products and property names, and rules on which sale price fields may be
 * set.
 */
namespace SalesPricesSystem.Contracts.Enums
{
    public enum ErrorCode
    {
        /// <summary>
        /// 0 is also what an unset ErrorCode field holds, so an unassigned code reads as UNKNOWN.
        /// </summary>
        UNKNOWN = 0,

        SALE_PRICE_REFERENCE_NOT_FOUND = 1,
        SALE_PRICE_REFERENCE_TABLE_NAME_REQUIRED = 2,
        SALE_PRICE_REFERENCE_TABLE_DISPLAY_NAME_REQUIRED = 3,
        SALE_PRICE_REFERENCE_TABLE_COLUMNS_REQUIRED = 4,
        SALE_PRICE_REFERENCE_DATABASE_NAME_REQUIRED = 5,

        SALE_PRICE_REFERENCE_FUNCTION_NOT_FOUND = 6,
        SALE_PRICE_REFERENCE_FUNCTION_NO_ACCESS = 7,
        SALE_PRICE_REFERENCE_FUNCTION_REFERENCE_REQUIRED = 8,
        SALE_PRICE_REFERENCE_FUNCTION_FUNCTION_REQUIRED = 9,

        SALE_PRICE_NOT_FOUND = 10,
        SALE_PRICE_COMPANY_NOT_FOUND = 11,
        SALE_PRICE_COMPANY_GROUP_NOT_FOUND = 12,

        PRODUCT_NOT_FOUND = 13,
        WL_PROPERTYNAME_NOT_FOUND = 14,

        SALE_PRICE_COMPANY_AND_GROUP_CANNOT_BE_SET = 15,
        SALE_PRICE_DISCOUNT_CANNOT_BE_SET = 16,
        SALE_PRICE_MONTHLY_DISCOUNT_CANNOT_BE_SET = 17,

        SALE_PRICE_IS_DISCOUNT_PERCENTAGE_CANNOT_BE_SET = 18,
        SALE_PRICE_IS_MONTHLY_DISCOUNT_PERCENTAGE_CANNOT_BE_SET = 18,

        SALE_PRICE_PRODUCT_NOT_FOUND = 19,
    }
}
