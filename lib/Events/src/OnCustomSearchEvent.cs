namespace Events
{
    /// <summary>The shell's custom search for program ProgramId was run with SearchText.</summary>
    public class OnCustomSearchEvent
    {
        public OnCustomSearchEvent(string searchText, bool isWildcardSearch, int programId)
        {
            SearchText = searchText;
            IsWildcardSearch = isWildcardSearch;
            ProgramId = programId;
        }

        public string SearchText { get; }

        public bool IsWildcardSearch { get; }

        public int ProgramId { get; }
    }
}
