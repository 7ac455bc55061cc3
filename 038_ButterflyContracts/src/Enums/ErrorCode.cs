/*
 * Error codes for access, lookup and validation failures on orders, order types and products. No
 * values are assigned, so they number from 0 upward: NO_ACCESS is 0 and NOT_FOUND is 1.
 */
namespace Butterfly.Contracts.Enums
{
    public enum ErrorCode
    {
        NO_ACCESS,
        NOT_FOUND,
        ORDER_TYPE_NOTEXIST,
        PRODUCT_NOT_FOUND,
        PRODUCT_NAME_REQUIRED,
        PRODUCT_DESCRIPTION_REQUIRED,
        PRODUCT_ECONOMICPRODUCTID_REQUIRED,
        PRODUCT_WLOPERATORID_INVALID,
        PRODUCT_PRODUCTGROUPID_INVALID,
        ORDER_NOT_FOUND,
        ORDER_COMPANYID_INVALID,
        ORDER_OFFERSTATUS_INVALID,
        ORDER_ORDERSTATUS_INVALID
    }
}
