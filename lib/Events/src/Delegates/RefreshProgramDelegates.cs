using Events.Enums;

namespace Events.Delegates
{
    public static class RefreshProgramDelegates
    {
        /// <summary>Asks the shell to refresh the windows showing the named view model.</summary>
        public delegate void RefreshProgramByViewModelHandler(string viewModel, RefreshReason refreshReason);
    }
}
