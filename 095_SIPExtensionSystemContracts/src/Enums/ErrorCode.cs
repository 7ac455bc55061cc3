/*
 * Fixed integer codes; UNKOWN_ERROR is 0, so an unset ErrorCode reads as unknown, and FORBIDDEN
 * alone is negative.
 */
namespace SIPExtensionSystem.Contracts.Enums
{
    public enum ErrorCode : int
    {
        FORBIDDEN = -1,
        UNKOWN_ERROR = 0,
        SIPEXTENSION_NOT_FOUND = 1,
        EXTENSION_EXISTS_ONCOMPANY = 2,
        EXTENSION_STATE_NOTFOUND = 3,
        EXTENSION_STATE_DESCRIPTION_NOTSET = 4,
        PHONE_TYPE_NOTFOUND = 5,
        PHONE_TYPE_NAME_EXISTS = 6,
    }
}
