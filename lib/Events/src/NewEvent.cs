namespace Events
{
    /// <summary>Sent when the shell's New button is clicked.</summary>
    public class NewEvent
    {
    }
}
