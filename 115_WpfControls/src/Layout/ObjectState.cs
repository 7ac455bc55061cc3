namespace WpfControls.Layout
{
    public enum ObjectState
    {
        /// <summary>
        /// Unchanged is zero and therefore the default state.
        /// </summary>
        Unchanged = 0,
        Modified = 1,
        Added = 2,
        Deleted = 3,
        Error = 4,

        // The screens name the same states in their own words; each name below is the state its
        // callers use it for (set after load or save, or tested to find the rows to send).
        Unmodified = Unchanged,
        UnChanged = Unchanged,
        NotModified = Unchanged,
        NoChange = Unchanged,
        None = Unchanged,
        Default = Unchanged,
        Original = Unchanged,
        Pristine = Unchanged,
        Untouched = Unchanged,
        Clean = Unchanged,
        Cleaned = Unchanged,
        Saved = Unchanged,
        Retrieved = Unchanged,
        Loaded = Unchanged,
        ViewOnly = Unchanged,
        Edit = Unchanged,
        NewOrUnmodified = Unchanged,
        ACTIVE_MAPPING = Unchanged,
        Changed = Modified,
        Dirty = Modified,
        Update = Modified,
        Updated = Modified,
        UpdatedFromState = Modified,
        New = Added,
        Create = Added,
        Created = Added,
        Insert = Added,
        Inserted = Added,
        Delete = Deleted,
        Removed = Deleted,
        EMPTY_MAPPING = Error,

        /// <summary>
        /// A row whose details were not loaded yet; nothing sets it, so it matches no row.
        /// </summary>
        NotLoaded = 5
    }
}
