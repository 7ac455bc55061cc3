namespace Events
{
    /// <summary>Asks the lists to expand (true) or collapse (false) their groups.</summary>
    public class ExpandToggleEvent
    {
        public ExpandToggleEvent(bool expand)
        {
            Expand = expand;
        }

        public bool Expand { get; }
    }
}
