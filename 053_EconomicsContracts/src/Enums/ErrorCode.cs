/*
 * Enumerates error codes with explicit values: ACCESS_DENIED is -1, UNKNOWN_ERROR is 0 and so the
 * enum's default, the lookup and validation codes count upward, and EXTERNAL_API_ERROR sits apart
 * at 9999.
 */
namespace Economics.Contracts.Enums
{
    public enum ErrorCode
    {
        ACCESS_DENIED = -1,
        UNKNOWN_ERROR = 0,
        INVOICE_NOTFOUND = 1,
        ALREADY_BOOKED = 2,
        ERPDOC_NOTFOUND = 3,
        ECONOMIC_ERROR = 4,
        INVOICELINE_NOTFOUND = 5,
        OVERDRAFT_REPORT_NOTFOUND = 6,
        OVERDRAFT_INVOICE_NOTFOUND = 7,
        CUSTOMER_NOTFOUND = 8,
        CUSTOMER_VALIDATION_ERROR = 9,
        CUSTOMERCONTRACT_VALIDATION_ERROR = 10,
        CUSTOMERCONTRACT_NOTFOUND = 11,
        ORDER_VALIDATION_ERROR = 12,
        ORDER_NOTFOUND = 13,
        FROMTODATE_VALIDATION = 14,
        ACCOUNTINGYEARENTRIES_NOTFOUND = 15,
        CURRENCY_NOTFOUUND = 16,
        CUSTOMERGROUP_NOTFOUND = 17,
        PAYMENTTERM_NOTFOUND = 18,
        /// <summary>
        /// Value 19 is skipped, so LAYOUT_NOTFOUND follows PAYMENTTERM_NOTFOUND at 20; because
        /// every value is explicit, reordering members keeps the codes, but renumbering one changes
        /// what consumers receive.
        /// </summary>
        LAYOUT_NOTFOUND = 20,
        PRODUCT_NOTSET = 21,
        PRODUCT_NOTFOUND_ECONOMIC = 22,
        PRODUCT_NOTFOUND = 23,
        PRODUCTGROUP_NOTFOUND = 24,
        COMPANY_NOT_FOUND = 25,
        ORDER_FILE_NOT_FOUND = 26,
        PRODUCT_GROUP_NOT_TRANSFER = 27,
        ORDER_ALREADY_SENT = 28,
        CUSTOMER_ALREADY_CREATED = 29,
        CUSTOMER_BARRED = 30,
        ECONOMIC_HEADERS_NOTFOUND = 31,
        EXTERNAL_API_ERROR = 9999

    }

}
