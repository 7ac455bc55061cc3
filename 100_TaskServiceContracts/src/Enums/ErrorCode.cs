/*
 * Lists error codes for task lookups and validation. Members have no explicit values, so they
 * number from 0 in declaration order. UNKOWN_ERROR is therefore 0 and the default value, and
 * inserting a member shifts every later value.
 */
namespace TaskService.Contracts.Enums
{
    public enum ErrorCode
    {
        UNKOWN_ERROR,

        TASK_NOT_FOUND,
        TASK_NAME_NOTSET,

        TASK_GROUP_NOTFOUND,
        TASK_ITEM_NOTFOUND,

        TASK_STATUS_NOTFOUND,
        TASK_STATUS_NAME_NOTSET,

        TASK_PRIORITY_NOTFOUND,
        TASK_PRIORITY_NAME_NOTSET, 

        TASK_FOLLOWER_NOTFOUND,
        TASK_FOLLOWER_FOUND,

        TASK_SETUP_NOTFOUND,
        TASK_SETUP_FOUND,

        TASK_SETUP_EMAIL_NOTVALID,

        TASK_ATTACHMENT_NOTFOUND,

        TASK_MAILDEFAULT_NOTFOUND
    }
}
