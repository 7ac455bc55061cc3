namespace jalvoTra
{
    /// <summary>
    /// No member has an explicit value, so each value is its position, starting at 0. Inserting or
    /// reordering members shifts every later value.
    /// </summary>
    public enum ipoRefreshReason
    {
        /// <summary>
        /// When clicking Refresh Button
        /// </summary>
        ByRefreshClick,

        /// <summary>
        /// When refresh is called by changing company
        /// </summary>
        ByCompanyChange,

        /// <summary>
        /// When refresh is called 
        /// </summary>
        ByProgram,

        /// <summary>
        /// Force treeview to refresh
        /// </summary>
        ForceToRefresh,
        /// <summary>
        /// OfflineSearch sits at position 4, so IsForceAll takes 5.
        /// </summary>
        OfflineSearch,
        /// <summary>
        /// Group splitter to force update
        /// </summary>
        IsForceAll
    }
}
