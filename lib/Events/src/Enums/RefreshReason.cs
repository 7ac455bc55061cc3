namespace Events.Enums
{
    /// <summary>
    /// Why a refresh was asked for. The shell casts its ipoRefreshReason to this enum by number, so
    /// ButtonClicked (ByRefreshClick), Ribbon (ByProgram), ForceRefresh (ForceToRefresh) and
    /// USER_Filter (OfflineSearch) keep the numbers of those members; the reasons only view models
    /// publish come after the shell's numbers.
    /// </summary>
    public enum RefreshReason
    {
        ButtonClicked = 0,
        Ribbon = 2,
        ForceRefresh = 3,
        USER_Filter = 4,
        Login = 6,
        NewData,
        MovedDDI,
        ViewModel
    }
}
