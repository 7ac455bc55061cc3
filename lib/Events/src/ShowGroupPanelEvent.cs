namespace Events
{
    /// <summary>Sent when the shell's group panel button is clicked.</summary>
    public class ShowGroupPanelEvent
    {
    }
}
