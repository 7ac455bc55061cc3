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

        /// <summary>
        /// A row whose details were not loaded yet; nothing sets it, so it matches no row.
        /// </summary>
        NotLoaded = 5
    }
}
