namespace TaskService.Contracts.Enums
{
    /// <summary>
    /// The status a task is given by the client; a new task starts as New, the first status id.
    /// </summary>
    public enum TaskStatus
    {
        New = 1
    }
}
