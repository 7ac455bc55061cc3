namespace Events.Delegates
{
    /// <summary>Signatures of the events a program's view model raises towards its window.</summary>
    public static class ProgramDelegates
    {
        /// <summary>Loading finished; the times are from the same clock and isFirstLoad marks the first load.</summary>
        public delegate void ShowLoadedHandler(int startTime, int endTime, bool isFirstLoad);

        public delegate void CloseProgramHandler();

        public delegate void ChangeProgramTextHandler(string text);

        public delegate void SearchChangedHandler(string searchText);

        public delegate void ChangeCompanyHandler(int companyId);
    }
}
