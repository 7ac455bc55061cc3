namespace WpfControls.Layout
{
    /// <summary>
    /// A grid row that can be expanded to show its details.
    /// </summary>
    public interface IExpandData
    {
        bool IsExpanded { get; set; }
    }
}
