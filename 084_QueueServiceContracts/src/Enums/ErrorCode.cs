namespace QueueService.Contracts.Enums
{
    /// <summary>
    /// Numeric values are part of the contract with clients, so keep existing numbers unchanged and
    /// append new codes.
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// User is not allowed to read or change data that not belongs to himself/herself unless user has permissions in Communication.
        /// </summary>
        FORBIDDEN = -1,

        /// <summary>
        /// The spelling UNKOWN is part of the shared name; renaming it breaks clients that bind by
        /// name.
        /// </summary>
        UNKOWN_ERROR = 0,
        QUEUE_NOT_FOUND = 1,
        QUEUE_NAME_REQUIRED = 2,
        QUEUE_SHOWNAME_REQUIRED = 3,
        QUEUE_QUEUEEXTENSION_IS_NULL = 4,
        QUEUE_QUEUEFEATURE_IS_NULL = 5,
        QUEUE_EXTENSION_CAN_BE_USED_ONCE_PER_COMPANY = 6,
        FAVORITEQUEUE_NOT_FOUND = 7,
        FAVORITEQUEUE_QUEUE_BELONGS_TO_ANOTHER_COMPANY = 8,
        QUEUEOVERFLOWRULE_NOT_FOUND = 9,
        QUEUEOVERFLOWRULE_QUEUE_BELONGS_TO_ANOTHER_COMPANY = 10,
        QUEUE_EXTENSION_INVALID = 11,
        QUEUEOVERFLOWRULE_FROMDAY_NOTSET = 12,
        QUEUEOVERFLOWRULE_TODAY_NOTSET = 13,
        QUEUEOVERFLOWRULE_QUEUEID_CANNOT_BE_CHANGED = 14,
        QUEUE_STRATEGY_REQUIRED = 15,
        FAVORITEQUEUE_QUEUE_ALREADY_FAVORITED = 16,
        EXTENSION_NOT_FOUND = 17

    }
}
