/*
 * Explicit values start at 1, so the default value 0 names no member.
 */
namespace TaskService.Contracts.Enums
{
    public enum TaskPriorities
    {
        Urgent = 1,
        High = 2,
        Normal = 3,
        Soon = 4,
        OneTime = 5
    }
}
