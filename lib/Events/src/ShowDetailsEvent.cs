namespace Events
{
    /// <summary>Shows or hides the details pane; UsingDock tells whether it is the docked one.</summary>
    public class ShowDetailsEvent
    {
        public ShowDetailsEvent(bool visible, bool usingDock)
        {
            Visible = visible;
            UsingDock = usingDock;
        }

        public bool Visible { get; }

        public bool UsingDock { get; }
    }
}
