/*
 * Explicit values start at 1, so default(Status), which is 0, names no member.
 */
namespace TaskService.Contracts.Enums
{
    public enum Status
    {
        Open = 1,
        Waiting = 2,
        Commenced = 3,
        Closed = 4
    }
}
