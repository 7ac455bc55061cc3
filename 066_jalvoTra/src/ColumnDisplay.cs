namespace jalvoTra
{
    /// <summary>
    /// Columndisplay
    /// </summary>
    public enum ColumnDisplay
    {
        /// <summary>
        /// Hide
        /// </summary>
        Hide,
        /// <summary>
        /// Show
        /// </summary>
        Show,
        /// <summary>
        /// All
        /// </summary>
        All
    }
}
