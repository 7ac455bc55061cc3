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
        IsForceAll,

        /// <summary>
        /// Reasons the order, company and PBX screens give; they follow IsForceAll in this order.
        /// Saved: another window saved the program's data.
        /// </summary>
        Saved,
        /// <summary>The user asked for fresh data in the form (e.g. after changing a contract).</summary>
        Manual,
        /// <summary>The form saved or moved its own rows and reloads them.</summary>
        INTERNAL_SAVE,
        /// <summary>A record of the program was deleted.</summary>
        RecordDeleted,
        /// <summary>The data behind the form changed and is read again.</summary>
        RefreshData,
        /// <summary>Asked for by the program itself.</summary>
        Pro,
        /// <summary>Asked for explicitly by the caller.</summary>
        Explicit,
        /// <summary>The ribbon's refresh button after a group update.</summary>
        FromRibbonRefreshButton,
        /// <summary>The data was edited in another window.</summary>
        EditedSomewhereElse
    }
}
