/*
 * Lists error codes grouped by area in numeric ranges: orders from 1, companies from 51, contracts
 * from 101, products from 151, product groups and summaries from 201, price lists from 251,
 * extensions from 301, communication areas from 351, product prices from 401, templates from 421,
 * financing partners from 441, configurations from 451 and 461, and general errors from 1001.
 */
namespace CustomerContracts.Contracts.Enums
{
    public enum ErrorCode
    {
        /// <summary>
        /// Unknown is 0, so a default or unset ErrorCode reads as Unknown.
        /// </summary>
        Unknown = 0,
        ORDER_NOTSET = 1,
        ORDER_NOTFOUND = 2,
        ORDER_IS_DIFFERENT = 3,
        ORDER_CANNOT_CHANGE = 4,
        ORDER_DIFFERENT_COMPANY = 5,
        COMPANY_NOTSET = 51,
        COMPANY_NOTFOUND = 52,
        COMPANY_CANNOT_CHANGE = 53,
        COMPANY_CLOSED = 54,
        COMPANY_NOTIN_WHITELABEL = 55,
        CONTRACT_NOTFOUND = 101,
        CONTRACT_NUMBER_EXISTS = 102,
        CONTRACT_CANNOT_CHANGE = 103,
        CONTRACT_REDEEM_CANNOT_SIZE = 104,
        CONTRACT_ALREADY_REDEEMED = 105,
        CONTRACT_AGREEMENT_NUMBER_EXISTS = 106,
        PRODUCT_NOTFOUND = 151,
        PRODUCTGROUP_EXIST = 201,
        PRODUCTGROUP_NOTFOUND = 202,
        WLSUMMARY_NOTFOUND = 203,
        NOT_SAME_WLOPERATOR_AS_LOGGEDIN = 204,
        DEFAULT_PRICELIST_NOT_FOUND = 251,
        COMPANY_PRICELIST_NOT_FOUND = 252,
        WL_PRICELIST_NOT_FOUND = 253,
        PRICELIST_NO_ROWSFOUND = 254,
        PRICELIST_FILE_MISSING = 255,
        EXTENSION_PRODUCT_TYPE_NOTFOUND = 301,
        EXTENSION_TYPE_NOTFOUND = 302,
        COMMUNICATION_AREA_NOTFOUND = 351,
        COMMUNICATION_AREA_NOTON_PRODUCT = 352,
        COMMUNICATION_AREA_LOCKED = 353,
        PRODUCT_PRICE_SERVICECODE_NOTFOUND = 401,
        PRODUCT_PRICE_SERVICECODE_NOTON_PRODUCT = 402,
        PRODUCT_PRICE_INCLUDED_NEGATIVE = 403,
        PRODUCT_PRICE_INCLUDED_SERVICECODE_NOTSET = 404,
        PRODUCT_PRICE_TOMBSTONE_BIGGER_COMAREA = 405,
        TEMPLATE_NOTFOUND = 421,
        TEMPLATE_COUNTRY_NOTFOUND = 422,
        TEMPLATE_NAME_NOTSET = 423,
        FINANCING_PARTNER_NOTFOUND = 441,
        FINANCING_PARTNER_NAME_NOTSET = 442,
        WHITELABEL_CONFIGURATION_NOTFOUND = 451,
        WHITELABEL_CONFIGURATION_ALREADY_CREATED = 452,
        COMPANY_CONFIGURATION_NOTFOUND = 461,
        COMPANY_CONFIGURATION_ALREADY_CREATED = 462,
        /// <summary>
        /// General codes sit at 1001 and above, clear of every area range listed earlier.
        /// </summary>
        VALIDATION_ERROR = 1001,
        ACCESS_DENIED = 1002,
        /// <summary>
        /// MISSING_ARGUMETNS is spelled as shown, so any lookup by name has to use that exact
        /// spelling.
        /// </summary>
        MISSING_ARGUMETNS = 1003,
        
    }
}
