namespace Events
{
    /// <summary>Published by the mobiles list when its selection changes.</summary>
    public class MobilesSelectionChangedEvent
    {
    }
}
