namespace Events
{
    /// <summary>Carries the text typed in the shell's search box to the list view models.</summary>
    public class TableSearchEvent
    {
        public TableSearchEvent(string searchText)
        {
            SearchText = searchText;
        }

        public string SearchText { get; }
    }
}
