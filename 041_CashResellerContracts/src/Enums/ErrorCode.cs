/*
 * Error codes sit in numbered ranges: -1 for access denied, 0 for unknown, then the import, rows,
 * mobiles and period groups starting at 1, 21, 41 and 51.
 */
namespace CashReseller.Contracts.Enums
{
    public enum ErrorCode
    {
        ACCESS_DENIED = -1,
        /// <summary>
        /// Zero is the enum's default, so an unset ErrorCode reads as UNKNOW_ERROR.
        /// </summary>
        UNKNOW_ERROR = 0,

        IMPORT_CSV_NO_ROWS = 1,
        IMPORT_NO_FILE_ATTACHED = 2,
        FILE_ALREADY_IMPORTED = 3,
        IMPORT_LOG_NOTFOUND = 4,
        IMPORT_LOG_DATA_CLEARED = 5,

        ROWS_NO_LOG_FOUNDS = 21,
        ROWS_NOT_FOUND = 22,

        MOBILES_NOTFOUND = 41,
        MOBILES_MSISDN_NOTSET = 42,
        MOBILES_MSISDN_WRONGFORMAT = 43,
        MOBILES_ALREADY_EXISTS = 44,
        MOBILES_PRODUCT_NOTFOUND = 45,

        PERIOD_ALREADY_ISSUED = 51,
        PERIOD_HAS_NO_DATA = 52
    }


}
