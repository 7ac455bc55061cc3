/*
 * Error codes numbered 0 to 5 by declaration order, so reordering the members shifts their values.
 */
namespace ExtensionStatusService.Contracts.Enums
{
    public enum ErrorCode
    {
        UNKOWN_ERROR,
        NOT_IN_QUEUES,
        NUMBER_NOT_VALID,
        EXTENSION_NOT_VALID,
        EMPLOYEE_HAS_NOT_EXTENSION,
        STATUS_IS_DND
    }
}
