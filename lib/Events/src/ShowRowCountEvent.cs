namespace Events
{
    /// <summary>Sent when the shell's row count (totals) toggle is clicked, with its new state.</summary>
    public class ShowRowCountEvent
    {
        public ShowRowCountEvent(bool visible)
        {
            Visible = visible;
        }

        public bool Visible { get; }
    }
}
