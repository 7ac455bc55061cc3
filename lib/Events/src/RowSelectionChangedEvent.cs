namespace Events
{
    /// <summary>Published when the selected rows change; Source names the view model that sent it.</summary>
    public class RowSelectionChangedEvent
    {
        public RowSelectionChangedEvent(string source)
        {
            Source = source;
        }

        public string Source { get; }
    }
}
