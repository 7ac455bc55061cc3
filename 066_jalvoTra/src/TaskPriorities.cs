namespace jalvoTra
{
    /// <summary>
    /// A task's PriorityID (table Tasks); the same numbers as TaskService.Contracts.Enums.TaskPriorities.
    /// </summary>
    public enum TaskPriorities : int
    {
        Urgent = 1,
        High = 2,
        Normal = 3,
        Soon = 4,
        OneTime = 5
    }
}
