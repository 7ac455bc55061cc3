namespace Events
{
    /// <summary>Sent by the shell when a program's window has loaded, with the current company.</summary>
    public class LoadCompletedEvent
    {
        public LoadCompletedEvent(int programId, int currentCompanyId)
        {
            ProgramId = programId;
            CurrentCompanyId = currentCompanyId;
        }

        public int ProgramId { get; }

        public int CurrentCompanyId { get; }
    }
}
