/*
 * A single code at one, leaving zero unnamed as the default.
 */
namespace ErpService.Contracts.Enums
{
    public enum TaskErrorCode
    {
        TaskNotFound = 1
    }
}
