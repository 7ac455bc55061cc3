/*
 * Lists failure codes with explicit numbers, so their values stay fixed if members are moved.
 */
namespace UserSettingsService.Contracts.Enums
{
    public enum ErrorCode
    {
        /// <summary>
        /// The only negative code; every other failure is 0 or above.
        /// </summary>
        FORBIDDEN = -1,
        /// <summary>
        /// Has value 0, so an unset ErrorCode reads as this member.
        /// </summary>
        UNKOWN_ERROR = 0,
        /// <summary>
        /// From here the codes run up by one, without gaps, to 19.
        /// </summary>
        USERSETTING_NOT_FOUND = 1,
        USERSETTING_IS_IN_USE = 2,
        USERSETTING_NAME_MUST_NOT_BE_EMPTY = 3,
        USERSETTINGVALUE_NOT_FOUND = 4,
        USERSETTINGVALUE_ALREADY_EXISTS = 5,
        USERSETTINGVALUE_USERSETTINGID_MUST_NOT_BE_CHANGED = 6,
        USERSETTINGVALUE_VALUE_MUST_NOT_BE_EMPTY = 7,
        USERLAYOUT_NOT_FOUND = 8,
        USERLAYOUT_ACCESS_DENIED = 9,
        USERLAYOUT_TYPE_ALREADY_HAS_DEFAULT = 10,
        USERLAYOUT_LAYOUTTYPE_INVALID = 11,
        USERLAYOUT_CLIENTTYPE_INVALID = 12,
        USERLAYOUT_NAME_IS_EMPTY = 13,
        USERLAYOUT_DATA_IS_EMPTY = 14,
        USERSETTING_GROUP_NOTFOUND = 15,
        USERSETTING_GROUP_LINK_EXISTS = 16,
        USERSETTING_GROUP_LINK_NOT_FOUND = 17,
        CALLSETTING_NOTFOUND = 18,
        CALLSETTING_EXISTS = 19,
    }
}
