namespace Events
{
    /// <summary>Carries the state of the shell's "show only active companies" setting.</summary>
    public class ShowOnlyActiveCompaniesEvent
    {
        public ShowOnlyActiveCompaniesEvent(bool state)
        {
            State = state;
        }

        public bool State { get; }
    }
}
