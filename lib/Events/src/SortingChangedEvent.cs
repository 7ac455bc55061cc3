namespace Events
{
    /// <summary>
    /// A filter toggle of program ProgramId changed: Name is the toggle's name, State its toggle
    /// state as a number (1 = on).
    /// </summary>
    public class SortingChangedEvent
    {
        public SortingChangedEvent(int programId, string name, int state)
        {
            ProgramId = programId;
            Name = name;
            State = state;
        }

        public int ProgramId { get; }

        public string Name { get; }

        public int State { get; }
    }
}
