namespace WpfControls.Layout
{
    /// <summary>
    /// Interface for programs that support expand/collapse.
    /// </summary>
    public interface IExpandable
    {
        /// <summary>
        /// Expand state and column chooser visibility are set independently.
        /// </summary>
        void SetExpanded(bool isExpanded);
        void SetColumnChooser(bool show);
    }
}
