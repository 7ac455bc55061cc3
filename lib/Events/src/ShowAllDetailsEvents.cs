namespace Events
{
    /// <summary>Shows or hides all detail buttons.</summary>
    public class ShowAllDetailsEvents
    {
        public ShowAllDetailsEvents(bool visible)
        {
            Visible = visible;
        }

        public bool Visible { get; }
    }
}
