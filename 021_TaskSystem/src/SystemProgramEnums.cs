namespace TaskSystem
{
    /// <summary>
    /// Program ids of the menu; the task list is program 1399.
    /// </summary>
    public enum SystemProgramEnum
    {
        TaskSystem = 1399
    }

    /// <summary>
    /// Function ids the task screens check the user's access to; the ids are the task service's
    /// (TaskService.Contracts.Enums.IdentityFunction).
    /// </summary>
    public enum SystemProgramFunctionEnum
    {
        TaskSystemUpdateTask = 10392,
        TaskSystemEditOtherEmployeesTasks = 10407,
        TaskSystemEditOtherEmployeesComments = 10408,
        TaskSystemShowFollowups = 0
    }
}
