namespace Events
{
    /// <summary>Asks the shell to open the task with TaskId.</summary>
    public class OpenTaskEvent
    {
        public OpenTaskEvent(int taskId)
        {
            TaskId = taskId;
        }

        public int TaskId { get; }
    }
}
