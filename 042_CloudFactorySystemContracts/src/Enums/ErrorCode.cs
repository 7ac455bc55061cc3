/*
 * Error codes grouped by area: token, product mapping, company mapping and customer. UNKNOWN is 0,
 * which is also the default value of an unset ErrorCode.
 */
namespace CloudFactorySystem.Contracts.Enums
{
    public enum ErrorCode
    {
        UNKNOWN = 0,

        CLOUD_FACTORY_TOKEN_NOT_FOUND = 1,
        CLOUD_FACTORY_TOKEN_TOKEN_NOT_SET = 2,
        CLOUD_FACTORY_TOKEN_REFRESH_TOKEN_NOT_SET = 3,
        CLOUD_FACTORY_TOKEN_ALREADY_EXISTS = 4,

        /// <summary>
        /// Every value is explicit and runs 1 through 17 in sequence, so reordering members does
        /// not change their numbers.
        /// </summary>
        PRODUCT_MAPPPING_NOT_FOUND = 5,
        PRODUCT_MAPPING_PRODUCT_NOT_FOUND = 6,
        PRODUCT_MAPPING_REFERENCE_NOT_SET = 7,
        PRODUCT_MAPPING_REFERENCE_NOT_FOUND = 8,
        PRODUCT_MAPPING_RECURSION_TERM_NOT_FOUND = 9,
        PRODUCT_MAPPING_BILLING_TERM_NOT_FOUND = 10,
        PRODUCT_MAPPING_PRODUCT_ALREADY_MAPPED = 11,

        COMPANY_MAPPING_NOT_FOUND = 12,
        COMPANY_MAPPING_COMPANY_NOT_FOUND = 13,
        COMPANY_MAPPING_REFERENCE_NOT_FOUND = 14,
        COMPANY_MAPPING_COMPANY_ALREADY_MAPPED = 15,
        COMPANY_MAPPING_REFERENCE_ALREADY_MAPPED = 16,

        CUSTOMER_NOT_FOUND = 17,

    }
}
